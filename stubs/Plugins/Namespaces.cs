// Stands in for the namespaces of plug-ins and libraries that the game's files only import with
// `using` and take nothing from.
namespace SimpleFramework { }
namespace UtilTool { }
namespace TorveVik { }
namespace TorveVik.DataItems { }
namespace Prjq { }
namespace DORSALIO { }
namespace Assets.Scripts.HotFix { }
namespace Asset { }
namespace JsonFx.Json { }
namespace com.google.zxing { }
namespace com.google.zxing.common { }
