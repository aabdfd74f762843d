/*
 * Charges the referenced Player for particles of this system that enter a trigger collider. Each
 * entering particle costs three damage, counted separately, so a burst of many particles in one
 * frame deals damage many times.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FireParticleController : MonoBehaviour
{

    private ParticleSystem ps;
    public Player m_player;
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    void OnParticleTrigger()
    {
        List<ParticleSystem.Particle> enter = new List<ParticleSystem.Particle>();
        int numEnter = ps.GetTriggerParticles(ParticleSystemTriggerEventType.Enter, enter);
        for (int i = 0; i < numEnter; i++)
        {
            ParticleSystem.Particle p = enter[i];
            // The particle copy is written back unchanged, so only the damage call has an effect
            // here.
            m_player.DecreaseDamage(3);
            enter[i] = p;
        }
        ps.SetTriggerParticles(ParticleSystemTriggerEventType.Enter, enter);
    }
}
