/*
 * Unity component that keeps a serializable hidden-object config of level nodes and milestones in
 * one public field.
 */
namespace com.norvedor.videobingo.meta.hiddenobject
{
	using UnityEngine;
	using Newtonsoft.Json;

	public class HiddenObjectConfigGenerator : MonoBehaviour
	{
		public HiddenObjectConfig config;

		public void GenerateJSON()
		{
            
		}
	}
}
