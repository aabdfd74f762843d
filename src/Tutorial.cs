using UnityEngine;

/// <summary>
/// The shop's hints. A level's end menu starts the tutorial (StartTutorial), and leaving it for
/// the shop with 600 coins or more continues it (ContinuesTutorial); until level 8 is open
/// ("tutorialdone"), each PlayTut... call then shows its hint alone.
/// </summary>
public class Tutorial : MonoBehaviour
{
    public static bool StartTutorial, ContinuesTutorial;
    public GameObject tutUpgradeShip, tutClickItem, tutClickCoin, tutBuyCoin, tutorial6;

    public void PlayTutUpgradeShip()
    {
        ShowHint(tutUpgradeShip);
    }

    public void PlayTutClickItem()
    {
        ShowHint(tutClickItem);
    }

    public void PlayTutClickCoin()
    {
        ShowHint(tutClickCoin);
    }

    public void PlayTutBuyCoin()
    {
        ShowHint(tutBuyCoin);
    }

    public void PlayTutorial6()
    {
        ShowHint(tutorial6);
    }

    void ShowHint(GameObject hint)
    {
        if ((!StartTutorial && !ContinuesTutorial) || PlayerPrefs.GetInt("tutorialdone") == 1)
        {
            return;
        }
        tutUpgradeShip.SetActive(hint == tutUpgradeShip);
        tutClickItem.SetActive(hint == tutClickItem);
        tutClickCoin.SetActive(hint == tutClickCoin);
        tutBuyCoin.SetActive(hint == tutBuyCoin);
        tutorial6.SetActive(hint == tutorial6);
    }
}
