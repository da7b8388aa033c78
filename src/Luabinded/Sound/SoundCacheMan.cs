/*
 * Singleton that caches clips by name and tracks playing SoundOne objects in groups keyed by type,
 * each with shared volume, mute and a count cap. Returned sounds are recycled as inactive children
 * of a pool object. RequestSound loads or reuses the clip, makes room under the cap, takes a
 * pooled object or creates one and hooks its end handler. A sound leaves its group through
 * GiveBack, which pools or destroys it, or through destruction.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundCacheMan : MonoBehaviour {
	class SoundGroup
	{
		public float volume = 1f;
		public bool mute = false;
		/// <summary>
		/// A negative cap means unlimited.
		/// </summary>
		public int maxCount = -1;
		public List<SoundOne> sounds = new List<SoundOne>();
	}

	private Transform m_unusedSounds = null;
	private Dictionary<string, AudioClip> m_clips = new Dictionary<string, AudioClip>();
	private Dictionary<string, SoundGroup> m_groups = new Dictionary<string, SoundGroup>();
	private int m_maxUnusedSounds = 20;

	private static SoundCacheMan s_instance = null;
	public static SoundCacheMan Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType(typeof(SoundCacheMan)) as SoundCacheMan;
				if (s_instance == null)
				{
					GameObject soundMan = new GameObject("SoundCacheMan");
					s_instance = soundMan.AddComponent<SoundCacheMan>();
				}
			}
			return s_instance;
		}
	}

	public int maxUnusedSoundCount{
		get{return m_maxUnusedSounds;}
		set{
			// Non-positive limits are ignored.
			if(value > 0){
				m_maxUnusedSounds = value;
			}
		}}

	void Awake()
	{
		GameObject obj = new GameObject("unused SoundOne");
		m_unusedSounds = obj.transform;
		m_unusedSounds.parent = this.transform;
	}

	SoundGroup GetGroup(string type)
	{
		SoundGroup group;
		// A null type maps to the empty-string group, and any lookup, even GetMute, creates the
		// group on first use.
		if(!m_groups.TryGetValue(type ?? string.Empty, out group))
		{
			group = new SoundGroup();
			m_groups[type ?? string.Empty] = group;
		}
		return group;
	}

	// request a sound of a group; a full group gives up its lowest-priority sound for one of higher or equal priority
	public SoundOne RequestSound(string name, string type, int priority)
	{
		AudioClip clip;
		// A cached clip that has since become null is loaded again.
		if(!m_clips.TryGetValue(name, out clip) || clip == null)
		{
			clip = AssetUtility.ResourceManager.LoadResourceAndCleanUp(name) as AudioClip;
			if(clip == null)
				return null;
			m_clips[name] = clip;
		}

		SoundGroup group = GetGroup(type);
		if(group.maxCount >= 0 && group.sounds.Count >= group.maxCount)
		{
			SoundOne lowest = null;
			foreach(SoundOne one in group.sounds)
			{
				// A larger number counts as lower priority: in a full group with 1 and 3, a
				// request at 2 or 3 evicts the 3, one at 5 is refused, and a cap of 0 refuses
				// everything.
				if(lowest == null || one.priority > lowest.priority)
					lowest = one;
			}
			if(lowest == null || lowest.priority < priority)
			{
				Debug.Log(string.Format("can't play sound:{0} due to too lower priority", name));
				return null;
			}
			GiveBack(lowest);
		}

		SoundOne sound;
		if(m_unusedSounds.childCount > 0)
		{
			sound = m_unusedSounds.GetChild(0).GetComponent<SoundOne>();
		}
		else
		{
			sound = new GameObject("sound").AddComponent<SoundOne>();
		}
		sound.transform.parent = this.transform;
		sound.transform.localPosition = Vector3.zero;
		sound.gameObject.name = name;
		sound.gameObject.SetActive(true);
		sound.mName = name;
		sound.m_type = type;
		sound.priority = priority;
		sound.Source.clip = clip;
		// Group volume and mute are copied in here; later group changes reach live sounds only
		// with forceApply.
		sound.volume = group.volume;
		sound.mute = group.mute;
		sound.SetEndHandler(OnSoundLifeEnd);
		group.sounds.Add(sound);
		return sound;
	}

	void OnSoundLifeEnd(SoundOne sound, bool isDestroy)
	{
		if(isDestroy)
			GetGroup(sound.m_type).sounds.Remove(sound);
		else
			GiveBack(sound);
	}

	public void GiveBack(SoundOne sound)
	{
		// Remove fails for a sound not in its type's group, so returning a sound twice does
		// nothing.
		if(sound == null || !GetGroup(sound.m_type).sounds.Remove(sound))
			return;
		sound.SetEndHandler(null);
		sound.Stop(0f);
		// With the default limit of 20, a sound returned while 20 already wait is destroyed
		// instead.
		if(m_unusedSounds.childCount >= m_maxUnusedSounds)
		{
			Destroy(sound.gameObject);
			return;
		}
		sound.Source.clip = null;
		sound.gameObject.name = "sound_del";
		sound.transform.parent = m_unusedSounds;
		sound.gameObject.SetActive(false);
	}

	public void RemoveSound(string name)
	{
		foreach(SoundGroup group in m_groups.Values)
		{
			// A copy is iterated because GiveBack removes from the list.
			foreach(SoundOne sound in group.sounds.ToArray())
			{
				if(sound.mName == name)
					GiveBack(sound);
			}
		}
		m_clips.Remove(name);
	}

	public bool GetMute(string type)
	{
		return GetGroup(type).mute;
	}

	public void SetMute(string type, bool mute, bool forceApply)
	{
		SoundGroup group = GetGroup(type);
		group.mute = mute;
		if(forceApply)
		{
			foreach(SoundOne sound in group.sounds)
				sound.mute = mute;
		}
	}

	public void SetVolume(string type, float volume, bool forceApply)
	{
		SoundGroup group = GetGroup(type);
		group.volume = volume;
		if(forceApply)
		{
			foreach(SoundOne sound in group.sounds)
				sound.volume = volume;
		}
	}

	public void SetVolumeMaxCount(string type, int maxCount)
	{
		GetGroup(type).maxCount = maxCount;
	}
}
