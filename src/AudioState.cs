namespace AssemblyCSharp
{
    public enum AudioState
    {
        succeed,
        fail
    }
}

// Imported by some scripts, which use nothing from them.
namespace CSBase { }
namespace CSBaseConstData { }
namespace _Message { }
