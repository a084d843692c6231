using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace com.norvedor.videobingo.meta
{
}
