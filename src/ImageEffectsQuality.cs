/*
 * Turns off costlier image effects at lower quality levels: antialiasing below 3, masking below 2
 * and noise below 1, so level 0 loses all three. Colour correction is left as it is.
 */
using UnityEngine;

public class ImageEffectsQuality : MonoBehaviour {
	public AntialiasingAsPostEffect	antialiasS;				
	public Masking					maskingS;
	public ColorCorrectionCurves	colorS;
	public NoiseEffect				noiseS;

	public void Awake () {
		var quality = QualitySettings.GetQualityLevel();
		if (quality < 3) antialiasS.enabled = false;
		if (quality < 2) maskingS.enabled = false;
		if (quality < 1) noiseS.enabled = false;
	}
}
