// Leftover usings: namespaces the files name with nothing of them used; empty declarations let those usings resolve.
namespace FrameLib.Unity { }
namespace FrameLib.PlayerPrefab { }
namespace Games.CalneVel.Conductor { }
namespace Raltero.Saving.Framework { }
namespace Raltero.MobileSave { }
namespace Games.classic_video_poker.ScriptsOnly.Scripts.Misc { }
namespace Games.classic_video_poker.ScriptsOnly.Scripts.UI { }
namespace Raltero.Services.FeatureConfig { }
namespace Modules.Game.Poker { }
namespace Com.Raltero { }
namespace Raltero.Modules.Config { }
namespace Raltero.Services.ConfigService { }
namespace Raltero.Slots.Symbols.Tasks { }
