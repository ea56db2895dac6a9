/*
 * Shows a loading screen that loads a scene in the background and activates it only once the bar
 * has filled. Start fades the whole screen in over half a second and starts LoadScene, which feeds
 * load progress into fillTarget while Update eases the bar toward it and prints it as a
 * percentage. One second after loading reaches 0.9, LoadedScene either activates the scene at once
 * or first fades the content out, with FadeOutComplete then activating it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;
using UnityEngine.SceneManagement;

namespace MidaLin
{
    [RequireComponent(typeof(CanvasGroup))]

    public class Loading : MonoBehaviour
    {
        [Header("Components")]
        private CanvasGroup canvasGroup;
        public CanvasGroup content;
        public Image progress;
        public TextMeshProUGUI percentage;

        [Header("Settings")]
        public bool fadeContent = true;
        [HideInInspector]
        public string scene;

        private AsyncOperation async;
        private bool loadingComplete = false;
        private float fillTarget = 0;

        void Awake()
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }

        void Start()
        {
            if (progress != null) progress.fillAmount = 0;
            canvasGroup.alpha = 0;
            StartCoroutine(LoadScene());
            StartCoroutine("FadeIn");
        }

        void Update()
        {
            // Each frame closes deltaTime times six of the gap, about a tenth at 60 frames per
            // second.
            if (progress != null) progress.fillAmount = Mathf.Lerp(progress.fillAmount, fillTarget, Time.deltaTime * 6);
            float progressValue = fillTarget * 100;
            if (percentage != null) percentage.text = progressValue.ToString("F0") + "%";
            if (loadingComplete)
            {
                fillTarget = 1;
            }
        }

        IEnumerator LoadScene()
        {
            async = SceneManager.LoadSceneAsync(scene);
            // While activation is held back, Unity stops progress at 0.9 and isDone stays false,
            // so this loop runs until activation is allowed.
            async.allowSceneActivation = false;

            while (!async.isDone)
            {
                if (!loadingComplete)
                {
                    fillTarget = async.progress;
                }

                if (async.progress >= 0.9f && !loadingComplete)
                {
                    // The flag freezes fillTarget so Update can set it to 1, and keeps the Invoke
                    // from repeating.
                    loadingComplete = true;
                    Invoke("LoadedScene", 1);
                }

                yield return null;
            }
        }

        public void LoadedScene()
        {
            if (content != null && fadeContent)
            {
                StartCoroutine("FadeOut");
            }
            else
            {
                async.allowSceneActivation = true;
            }
        }

        IEnumerator FadeIn()
        {
            float time = .5f;
            while (canvasGroup.alpha < 1)
            {
                canvasGroup.alpha += Time.deltaTime / time;
                yield return null;
            }
        }

        IEnumerator FadeOut()
        {
            float time = 1;
            while (content.alpha > 0)
            {
                content.alpha -= Time.deltaTime / time;
                if (content.alpha < 0.1f)
                {
                    Invoke("FadeOutComplete", 1);
                }
                yield return null;
            }
        }

        public void FadeOutComplete()
        {
            async.allowSceneActivation = true;
        }
    }
}
