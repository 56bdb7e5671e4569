// Stands in for the MMT movie plug-in: MobileMovieTexture "plays" for a fixed 5 s on the frame clock (no decoding), then raises onFinished.
using UnityEngine;

namespace MMT
{
    public class MobileMovieTexture : MonoBehaviour
    {
        const float Length = 5f;
        public delegate void OnFinished(MobileMovieTexture sender);
        public event OnFinished onFinished;
        public string Path;
        public double playPosition;
        public bool isPlaying;

        void OnEnable() => Play();
        public void Play() { playPosition = 0; isPlaying = true; }
        public void Stop() { playPosition = 0; isPlaying = false; }

        void Update()
        {
            if (!isPlaying) return;
            playPosition += Time.deltaTime;
            if (playPosition < Length - 1e-5) return;
            isPlaying = false;
            onFinished?.Invoke(this);
        }
    }
}
