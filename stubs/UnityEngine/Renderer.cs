// Stand-in for UnityEngine.Renderer and Material: a material keeps the values set on it (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, float> m_Floats;

        internal Material()
        {
            m_Floats = new Dictionary<string, float>();
        }

        public Material(Material source)
        {
            name = source.name;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
        }

        public float GetFloat(string name)
        {
            m_Floats.TryGetValue(name, out float value);
            return value;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }
    }

    public class Renderer : Component
    {
        private bool m_Instanced;

        public Material sharedMaterial { get; set; } = new Material();

        /// <summary>The renderer's own copy of its shared material, made on first use, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (!m_Instanced) sharedMaterial = new Material(sharedMaterial);
                m_Instanced = true;
                return sharedMaterial;
            }
        }
    }
}
