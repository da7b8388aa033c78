// Stand-in for UnityEngine.ParticleSystem, ParticleSystemRenderer and the legacy ParticleEmitter: systems keep their settings, play state and emitted particles; nothing is simulated or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ParticleSystemSimulationSpace
	{
		Local,
		World
	}

	public enum ParticleSystemRenderMode
	{
		Billboard = 0,
		Stretch = 1,
		HorizontalBillboard = 2,
		VerticalBillboard = 3,
		Mesh = 4
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
		}

		public struct CollisionEvent
		{
		}

		private bool m_playing, m_paused;
		private List<Particle> m_particles = new List<Particle>();

		/// <summary>
		/// duration is always 5 here. In Unity it reports the duration the system was set up with.
		/// </summary>
		public float duration { get { return 5f; } }
		public float time { get; set; }
		public float startDelay { get; set; }
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float playbackSpeed { get; set; } = 1f;
		public bool enableEmission { get; set; } = true;
		public float emissionRate { get; set; } = 10f;
		public float startSpeed { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public float startRotation { get; set; }
		public float startLifetime { get; set; } = 5f;
		public float gravityModifier { get; set; }
		public int maxParticles { get; set; } = 1000;
		public ParticleSystemSimulationSpace simulationSpace { get; set; }
		public uint randomSeed { get; set; }
		public bool isPlaying { get { return m_playing; } }
		public bool isPaused { get { return m_paused; } }
		public bool isStopped { get { return !m_playing && !m_paused; } }
		public int particleCount { get { return m_particles.Count; } }
		public int safeCollisionEventSize { get { return 0; } }

		private ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
		}

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				if (!ps.m_paused)
					ps.time = 0f;
				ps.m_playing = true;
				ps.m_paused = false;
			}
		}

		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
				ps.m_playing = ps.m_paused = false;
		}

		public void Pause(bool withChildren = true)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps.m_paused = ps.m_playing || ps.m_paused;
				ps.m_playing = false;
			}
		}

		public void Clear(bool withChildren = true)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
				ps.m_particles.Clear();
		}

		public bool IsAlive(bool withChildren = true)
		{
			return Array.Exists(Systems(withChildren), ps => ps.m_playing || ps.m_particles.Count > 0);
		}

		/// <summary>
		/// Only the time and the paused state change here; no particles are spawned or moved. Unity
		/// advances the simulation by t and then pauses.
		/// </summary>
		public void Simulate(float t, bool withChildren = true, bool restart = true)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps.time = restart ? t : ps.time + t;
				ps.m_playing = false;
				ps.m_paused = true;
			}
		}

		public void Emit(int count)
		{
			for (int i = 0; i < count && m_particles.Count < maxParticles; i++)
				m_particles.Add(new Particle());
		}

		/// <summary>
		/// Position, velocity, size, lifetime and colour are ignored here; a blank particle is
		/// stored. Unity emits a particle with those values.
		/// </summary>
		public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color32 color)
		{
			Emit(new Particle());
		}

		public void Emit(Particle particle)
		{
			if (m_particles.Count < maxParticles)
				m_particles.Add(particle);
		}

		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, m_particles.Count);
			m_particles.CopyTo(0, particles, 0, n);
			return n;
		}

		public void SetParticles(Particle[] particles, int size)
		{
			m_particles = new List<Particle>(particles);
			if (size < m_particles.Count)
				m_particles.RemoveRange(size, m_particles.Count - size);
		}

		public int GetCollisionEvents(GameObject go, CollisionEvent[] collisionEvents)
		{
			return 0;
		}

		internal override Component CloneComponent()
		{
			ParticleSystem copy = (ParticleSystem)base.CloneComponent();
			copy.m_particles = new List<Particle>(m_particles);
			return copy;
		}
	}

	public class ParticleSystemRenderer : Renderer
	{
		public ParticleSystemRenderMode renderMode { get; set; }
		public float lengthScale { get; set; } = 2f;
		public float velocityScale { get; set; }
		public float cameraVelocityScale { get; set; }
		public float maxParticleSize { get; set; } = 0.5f;
		public Mesh mesh { get; set; }
	}

	public class ParticleEmitter : Component
	{
	}
}
