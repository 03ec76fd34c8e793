// Stands in for the Unity engine: the components that the scripts use, kept as data. Nothing is
// drawn or heard.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Component
    {
        /// <summary>
        /// Empty in this stub, so nothing sounds; Unity's Play starts the source's clip.
        /// </summary>
        public void Play()
        {
        }
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
            public float startSize;
            public Color32 startColor;
            public float remainingLifetime;
        }

        Particle[] particles = new Particle[0];

        /// <summary>
        /// A particle whose remaining lifetime is up dies.
        /// </summary>
        public void SetParticles(Particle[] particles, int size)
        {
            this.particles = particles.Take(size).Where(p => p.remainingLifetime > 0).ToArray();
        }

        public int GetParticles(Particle[] particles)
        {
            int count = Math.Min(particles.Length, this.particles.Length);
            Array.Copy(this.particles, particles, count);
            return count;
        }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];

        public int numPositions
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    /// <summary>
    /// A box centred on the object's position.
    /// </summary>
    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Touches(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class Collision2D
    {
        public readonly GameObject gameObject;
        public Transform transform => gameObject.transform;

        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
