/*
 * Holds shared string constants in nested static classes: animation state names, particle asset
 * paths and the player tag, so callers share one spelling instead of repeating literals.
 */
using UnityEngine;

public class GDConstant {
	
	public static class Anim {
		public const string Idle = "Idle";
		public const string Fall = "Fall";
		public const string Run = "Run";
		public const string Jump = "Jump";
		public const string Vap = "Vap";
		public const string Death = "Death";
		public const string Win = "Win";
	}

	/// <summary>
	/// Each value is an asset path under a Particle folder, so renaming or moving a particle asset
	/// means changing the string here.
	/// </summary>
	public static class Particle {
		public const string SpawnParticle = "Particle/SpawnParticle";
		public const string WalkParticles = "Particle/WalkParticles";
		public const string JumpParticle = "Particle/JumpParticle";
		public const string WinParticle = "Particle/CFXM_SmokePuffsAlt";
		public const string EnemyDeathParticle = "Particle/CFXM_Poof";
		public const string PlayerDeathParticle = "Particle/CFXM_Explosion";
		public const string DoorOpenParticle = "Particle/CFXM_Firework_Blue";
	}

	public static class Tag {
		public const string Player = "Player";
	}
}
