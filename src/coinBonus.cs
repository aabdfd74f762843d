using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class coinBonus : MonoBehaviour
{
	public Transform target;
	Transform[] childCoins;
	Vector3[] defaultPos;
    /// <summary>
    /// Caches the children and their start positions once. Children added later are never animated.
    /// </summary>
    void Awake()
    {
		//Lưu dự liệu về các đồng coins
		childCoins = new Transform[transform.childCount];
		defaultPos = new Vector3[transform.childCount];
		for(int i=0;i<childCoins.Length;i++)
		{
			childCoins[i] = transform.GetChild(i);
			defaultPos[i] = childCoins[i].localPosition;
		}
    }

    void OnEnable()
    {
		//Reset lại vị trí gốc của các đồng coins
		for(int i = 0; i < childCoins.Length; i++)
		{
			childCoins[i].localPosition = defaultPos[i];
		}

        StartCoroutine(moveStep());
    }
	/// <summary>
	/// Hide every coin so the next enable reveals them one at a time again.
	/// </summary>
	void OnDisable()
	{
		//Disable những đồng coins
		for(int i=0;i<childCoins.Length;i++)
		{
			childCoins[i].gameObject.SetActive(false);
		}
	}
    /// <summary>
    /// Coin i launches at 0.15·i s and flies for 0.6 s. With 5 coins the loop takes 0.75 s, then
    /// the 0.6 s wait, and the object hides at 1.35 s.
    /// </summary>
    IEnumerator moveStep()
    {
		//Delay thời gian, sau mỗi 0.15 giây đồng coin sẽ được enable, và bay tới trì trí của target( chính là vị trí tổng coin)
        for (int i = 0; i < childCoins.Length; i++)
        {
			childCoins[i].gameObject.SetActive(true);
                // The target position is read at launch, so each coin flies to where the total was
                // at that moment.
                childCoins[i].DOMove(target.position, 0.6f);
			yield return new WaitForSeconds(0.15f);
		}
		//Đợi coins bay xong rồi cho object bonusGold ẩn đi
		yield return new WaitForSeconds(0.6f);
		gameObject.SetActive(false);
    }
}
