// Stand-in for NGUI's NGUITools (PlaySound, AddChild) and BetterList<T>.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class NGUITools
{
	public static float soundVolume = 1f;

	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }
	public static AudioSource PlaySound(AudioClip clip, float volume) { return PlaySound(clip, volume, 1f); }
	/// <summary>Plays the clip once on the listener's audio source (added if missing) at volume * soundVolume and the
	/// pitch; nothing when there is no clip, no listener, or the volume is below 0.01.</summary>
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		volume *= soundVolume;
		if (clip == null || volume <= 0.01f) return null;
		AudioListener listener = Object.FindObjectOfType<AudioListener>();
		GameObject host = listener != null ? listener.gameObject : Camera.main != null ? Camera.main.gameObject : null;
		if (host == null) return null;
		AudioSource source = host.GetComponent<AudioSource>();
		if (source == null) source = host.AddComponent<AudioSource>();
		source.pitch = pitch;
		source.PlayOneShot(clip, volume);
		return source;
	}

	/// <summary>A copy of the prefab under the parent, at its origin, unrotated, unscaled, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}

/// <summary>A growable array: buffer holds size items.</summary>
public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer;
	public int size;
	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }
	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) Array.Resize(ref buffer, Math.Max(8, size * 2));
		buffer[size++] = item;
	}
	public void Clear() { size = 0; }
	public bool Contains(T item)
	{
		for (int i = 0; i < size; i++) if (EqualityComparer<T>.Default.Equals(buffer[i], item)) return true;
		return false;
	}
	public T[] ToArray()
	{
		T[] a = new T[size];
		if (size > 0) Array.Copy(buffer, a, size);
		return a;
	}
	public IEnumerator<T> GetEnumerator() { for (int i = 0; i < size; i++) yield return buffer[i]; }
	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
