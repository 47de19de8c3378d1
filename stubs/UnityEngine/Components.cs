// Stand-in for the Unity engine (old 4.x API): the plain components and assets the scripts touch.
// Nothing is drawn or played: renderers, sound and particles only keep the values set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public int renderQueue;
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { return colors[propertyName]; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; } set { sharedMaterials = new[] { value }; } }
		// The material is shared with the renderer's copies; no per-object copy is made.
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public Color color;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
	}

	public class Animator : Behaviour
	{
		// No animation runs here.
		public void SetBool(string name, bool value) { }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class AudioSource : Behaviour
	{
		// There is no sound device.
		public void Play() { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}
