// Stand-in for Unity's Standard Assets ImageEffects: GameMaster imports the namespace and uses nothing in it.
namespace UnityStandardAssets.ImageEffects { }
