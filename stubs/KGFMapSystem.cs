// Stand-in for the map asset's KGFMapSystem: only the component type that GameMaster's map field names.
using UnityEngine;

public class KGFMapSystem : MonoBehaviour { }
