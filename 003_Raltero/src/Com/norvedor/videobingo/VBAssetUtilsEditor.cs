#if UNITY_EDITOR
using UnityEditor;
using UnityEngine;

namespace com.norvedor.videobingo
{
    public static class VBAssetUtilsEditor
    {
        public static void FixShadersForEditor(GameObject prefab)
        {
            Material[] materials = Resources.FindObjectsOfTypeAll<Material>();
            ReplaceShaderForEditor(materials);
        }

        public static void ReplaceShaderForEditor(Material[] materials)
        {
            for (int i = 0; i < materials.Length; i++)
            {
                ReplaceShaderForEditor(materials[i]);
            }
        }

        public static void ReplaceShaderForEditor(Material material)
        {
            if (material == null)
            {
                return;
            }

            Shader shader = Shader.Find(material.shader.name);

            if (shader != null)
            {
                material.shader = shader;
            }
        }
    }
}
#endif
