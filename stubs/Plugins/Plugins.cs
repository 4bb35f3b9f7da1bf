// Stands in for the NGUI, DOTween, Spine, SuperScrollView and iTween plug-ins: see README.
namespace DG.Tweening { }
