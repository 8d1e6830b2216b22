// Stands in for the Unity engine, which cannot run here: rendering, sound, particles, UI and scenes.
// Nothing is drawn or heard; particles neither fly nor collide by themselves.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing in this stub, whereas Unity's PlayOneShot plays the clip once through this
        /// source.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Draws nothing here; Unity draws a solid sphere among the Scene view's gizmos.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    public enum ParticleSystemSimulationSpace
    {
        Local,
        World
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
        }

        public class MainModule
        {
            public int maxParticles = 1000;
            public ParticleSystemSimulationSpace simulationSpace;
        }

        public class VelocityOverLifetimeModule
        {
            public float x, z;
        }

        public readonly MainModule main = new MainModule();
        public readonly VelocityOverLifetimeModule velocityOverLifetime = new VelocityOverLifetimeModule();
        private readonly List<Particle> particles = new List<Particle>();

        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        /// <summary>
        /// Play only sets the flag here: unlike Unity it starts no emission, so particles appear
        /// only through Emit.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() => particles.Clear();

        // New particles start at the system's position, in the system's simulation space.
        public void Emit(int count)
        {
            for (int i = 0; i < count && particles.Count < main.maxParticles; i++)
                particles.Add(new Particle { position = main.simulationSpace == ParticleSystemSimulationSpace.World ? transform.position : Vector3.zero });
        }

        public int GetParticles(Particle[] buffer)
        {
            int count = Math.Min(particles.Count, buffer.Length);
            particles.CopyTo(0, buffer, 0, count);
            return count;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.Rendering
{
    public class Volume : Behaviour
    {
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The host registers one scene builder per build index.
        public static readonly List<Action> buildSettings = new List<Action>();
        private static int active, pending = -1;

        public static int sceneCountInBuildSettings => buildSettings.Count;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void LoadPending()
        {
            if (pending < 0)
                return;
            Engine.Clear();
            active = pending;
            pending = -1;
            buildSettings[active]();
        }
    }
}
