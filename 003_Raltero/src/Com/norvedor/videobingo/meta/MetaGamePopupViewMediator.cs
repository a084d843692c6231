using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta
{
}
