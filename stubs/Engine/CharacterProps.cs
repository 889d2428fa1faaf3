// Stand-in for the gameplay framework's CharacterProps: a character's renderer and its props (found
// by name in its list) that can be shown, hidden or cloned.
using System.Collections.Generic;
using UnityEngine;

public class CharacterProps : MonoBehaviour
{
	public SpriteRenderer characterRenderer;
	public List<GameObject> props = new List<GameObject>();
	public List<GameObject> clones = new List<GameObject>();

	public GameObject GetProp(string prop)
	{
		return props.Find(p => p != null && p.name == prop);
	}

	public void EnableProp(string prop) { GetProp(prop).SetActive(true); }

	public void DisableProp(string prop) { GetProp(prop).SetActive(false); }

	/// <summary>
	/// Leaves a copy of the prop in the scene where the prop is.
	/// </summary>
	public void CloneProp(string prop)
	{
		GameObject original = GetProp(prop);
		clones.Add((GameObject)Instantiate(original, original.transform.position, original.transform.rotation));
	}
}
