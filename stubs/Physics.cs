// Stand-in for the Unity engine's physics and animation, plain: box colliders that send
// OnTriggerEnter when they start to overlap, rigidbodies moved by their velocity, and named
// animation states that play for their length.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		/// <summary>The box: the object's position plus or minus size/2.</summary>
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position, s = (size + other.size) / 2;
			return System.Math.Abs(d.x) < s.x && System.Math.Abs(d.y) < s.y && System.Math.Abs(d.z) < s.z;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		internal override void tick(float deltaTime) { transform.position += velocity * deltaTime; }
	}

	public class AnimationState
	{
		public string name;
		public float length, speed = 1, time;
		internal bool mbPlaying;
	}

	public class Animation : Component, IEnumerable
	{
		List<AnimationState> mStates = new List<AnimationState>();

		/// <summary>Host: adds a state of that length in seconds.</summary>
		public void AddState(string name, float length) { mStates.Add(new AnimationState { name = name, length = length }); }

		public bool isPlaying { get { return mStates.Exists(s => s.mbPlaying); } }

		/// <summary>Starts the named state from its start and stops the others.</summary>
		public bool Play(string animation)
		{
			foreach (AnimationState s in mStates)
			{
				s.mbPlaying = s.name == animation;
				s.time = 0;
			}
			return mStates.Exists(s => s.mbPlaying);
		}

		public IEnumerator GetEnumerator() { return mStates.GetEnumerator(); }

		internal override void tick(float deltaTime)
		{
			foreach (AnimationState s in mStates)
			{
				if (!s.mbPlaying) continue;
				s.time += deltaTime * s.speed;
				s.mbPlaying = s.time < s.length;
			}
		}

		internal override void cloned() { mStates = mStates.ConvertAll(s => new AnimationState { name = s.name, length = s.length, speed = s.speed }); }
	}
}
