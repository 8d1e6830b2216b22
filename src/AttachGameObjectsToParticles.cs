/*
 * Keeps one prefab instance per live particle of the attached particle system. Every LateUpdate it
 * places each instance at its particle's position and hides the spare ones. Instances are created
 * on demand and never destroyed, so the pool only grows, up to the largest live count seen so far.
 */
using System.Collections.Generic;
using UnityEngine;



[RequireComponent(typeof(ParticleSystem))]
public class AttachGameObjectsToParticles : MonoBehaviour
{
    public GameObject m_Prefab;

    private ParticleSystem m_ParticleSystem;
    /// <summary>
    /// Sized in Start to main.maxParticles, so GetParticles can fill it with every live particle.
    /// </summary>
    private ParticleSystem.Particle[] m_Particles;
    private List<GameObject> m_Instances = new List<GameObject>();

    void Start()
    {
        // Get components
        m_ParticleSystem = GetComponent<ParticleSystem>();

        // Allocate space for particles
        m_Particles = new ParticleSystem.Particle[m_ParticleSystem.main.maxParticles];
    }

    void LateUpdate()
    {
        // Get particles and create any required instances
        int liveParticles = m_ParticleSystem.GetParticles(m_Particles);
        while (m_Instances.Count < liveParticles)
        {
            m_Instances.Add(Instantiate(m_Prefab, transform));
        }

        // Particle positions are either in world space or in the system's local space. Local ones
        // map onto localPosition because the instances are parented to this transform.
        bool worldSpace = m_ParticleSystem.main.simulationSpace == ParticleSystemSimulationSpace.World ;

        for (int i = 0; i < m_Instances.Count; i++)
        {
            if (i < liveParticles)
            {
                if (worldSpace) 
                    m_Instances[i].transform.position = m_Particles[i].position ;
                else
                    m_Instances[i].transform.localPosition = m_Particles[i].position;

                m_Instances[i].SetActive(true);
            }
            else
                m_Instances[i].SetActive(false);

    }
    }
}
