/*
 * Three serializable enums naming quality, lens-flare style and tweak-mode choices, each numbered
 * from zero.
 */
using System;

[System.Serializable]
public enum DofQualitySetting {
	Low = 0,
	Medium = 1,
	High = 2,
}

[System.Serializable]
public enum LensflareStyle {
	Ghosting = 0,
	Hollywood = 1,
	Combined = 2,
}

[System.Serializable]
public enum TweakMode {
	Simple = 0,
	Advanced = 1,
}
