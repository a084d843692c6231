// Leftover usings: namespaces the files name with nothing of them used; empty declarations let those usings resolve.
namespace AOT { }
namespace UnityEngine.U2D { }
namespace UnityEngine.Analytics { }
