/*
 * Pulls every live particle of the attached ParticleSystem toward a target transform by adding to
 * its velocity after the regular updates. It copies the particles out, adjusts each one and writes
 * them back.
 */
using UnityEngine;



public class ParticleSeek : MonoBehaviour
{
    public float force = 20.0f;

    public Transform target;

    ParticleSystem ps;

    void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    void LateUpdate()
    {
        ParticleSystem.Particle[] parts = new ParticleSystem.Particle[ps.particleCount];

        ps.GetParticles(parts);



        for (int i = 0; i < parts.Length; i++)

        {

            ParticleSystem.Particle p = parts[i];

            Vector3 position;



            // Particle positions are stored in the system's simulation space, so local and custom
            // ones are converted to world space to compare with target.position.
            if (ps.main.simulationSpace == ParticleSystemSimulationSpace.Local)
            {

                position = transform.TransformPoint(p.position);

            }

            else if (ps.main.simulationSpace == ParticleSystemSimulationSpace.Custom)

            {

                position = ps.main.customSimulationSpace.TransformPoint(p.position);

            }

            else

            {

                position = p.position;

            }



            // The push has size force times deltaTime whatever the distance, e.g. 20 × 0.016 ≈
            // 0.32 per frame at 60 fps.
            Vector3 directionToTarget = (target.position - position).normalized * force * Time.deltaTime;

            p.velocity += directionToTarget;



            parts[i] = p;

        }



        ps.SetParticles(parts, parts.Length);

    }
}
