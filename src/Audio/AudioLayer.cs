/*
 * Lists audio layers, with None at 0 and so the default value.
 */
using UnityEngine;
using UnityEngine.Audio;
using QuateRel.AssetManagement;
using QuateRel.Localization;

namespace QuateRel.Audio
{
    public enum AudioLayer
    {
        None,
        UI,
        Effects,
        Ambient,
    }
}
