/*
 * Serializable enum naming common shader texture slots, with Other for any remaining slot.
 */
using System;
using UnityEngine;

namespace GARRITIX
{
    [Serializable]
    public enum CommonShaderProperties
    {
        _MainTex,
        _BumpMap,
        _Cube,
        _DecalTex,
        _Detail,
        _ParallaxMap,
        Other
    }
}
