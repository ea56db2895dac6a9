// Small working replacement for the EZCameraShake add-on (not the add-on): ShakeOnce shakes the object it
// sits on, rising over fadeIn seconds and dying away over fadeOut, then puts it back where it was.
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;
        private Vector3 rest;
        private float magnitude, fadeIn, fadeOut, elapsed;
        private bool shaking;

        private void Awake() => Instance = this;

        /// <summary>Roughness sets how often the shake changes direction in the add-on; here it changes each frame.</summary>
        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            if (!shaking) rest = transform.localPosition;
            shaking = true;
            this.magnitude = magnitude;
            fadeIn = fadeInTime;
            fadeOut = fadeOutTime;
            elapsed = 0;
        }

        private void Update()
        {
            if (!shaking) return;
            elapsed += Time.deltaTime;
            float strength = elapsed < fadeIn ? elapsed / fadeIn : 1 - (elapsed - fadeIn) / fadeOut;
            if (strength <= 0)
            {
                shaking = false;
                transform.localPosition = rest;
                return;
            }
            // A tenth of a unit per point of magnitude at full strength.
            var offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
            transform.localPosition = rest + offset * (magnitude * strength * 0.1f);
        }
    }
}
