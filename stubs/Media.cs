// Stand-in for the Unity engine: sound (AudioSource, AudioClip) and rendering data (Renderer, MeshRenderer,
// MeshFilter, Mesh, Material, Shader). Nothing is played or drawn; the values are kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object { }

    // isPlaying is true from Play until Stop or Pause (clips have no running time here). Host only: lastOneShot is the
    // last clip given to PlayOneShot.
    public sealed class AudioSource : Behaviour
    {
        public AudioClip lastOneShot { get; private set; }
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
    }

    public sealed class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    // Colors are kept by property name; color is "_Color".
    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal Renderer owner;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; colors = new Dictionary<string, Color>(source.colors); name = source.name; }

        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : default(Color); }
    }

    // material gives the renderer its own copy of the shared material the first time it is read.
    public class Renderer : Component
    {
        Material m_Material;

        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }
        public Material material
        {
            get
            {
                if (m_Material != null && m_Material.owner != this)
                {
                    m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    m_Material.owner = this;
                }
                return m_Material;
            }
            set { m_Material = value; }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }

    // mesh gives the filter its own copy of the shared mesh the first time it is read.
    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
}
