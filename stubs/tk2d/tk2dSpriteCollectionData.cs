// Stand-in for 2D Toolkit's tk2dSpriteCollectionData: only the type that
// ISpriteCollectionForceBuild names.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }
