// Stand-in for NGUI's UIAtlas (outside package); not NGUI's code.
using UnityEngine;

/// <summary>An atlas asset that sprites refer to. Its art is not part of this build, so it holds no sprite data.</summary>
public class UIAtlas : MonoBehaviour
{
}
