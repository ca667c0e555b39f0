// Stand-in for plug-ins the scripts import but never use (LionKit, DOTween, Unity Ads): empty
// namespaces, compiled with the game so that its using directives resolve.
namespace LionKit { }
namespace DG.Tweening { }
namespace UnityEngine.Advertisements { }
