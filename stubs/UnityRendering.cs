// Stand-in for Unity's rendering (Unity is a host these machines lack): nothing is drawn, what is set is kept.
namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
		readonly Dictionary<string, object> properties = new();
		public void SetFloat(string name, float value) => properties[name] = value;
		public void SetColor(string name, Color value) => properties[name] = value;
		public float GetFloat(string name) => (float)properties[name];
		public Color GetColor(string name) => (Color)properties[name];
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material() };
		public Material material { get => materials[0]; set => materials[0] = value; }
	}

	public class Light : Behaviour
	{
		public Color color;
		public float intensity;
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight, fogColor;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class Terrain : Behaviour
	{
		/// <summary>
		/// Unity's activeTerrain is read-only and set by the engine; here each constructed Terrain
		/// overwrites it, so the last one wins.
		/// </summary>
		public static Terrain activeTerrain;
		public float detailObjectDensity = 1;
		public Terrain() => activeTerrain = this;
	}
}
