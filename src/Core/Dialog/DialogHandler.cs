/*
 * Animates a dialog's RectTransform with DOTween tweens and runs code when each tween ends.
 * Completion code is passed in one of two ways: directly as a UnityAction, or as a string key
 * looked up among handlers registered through AddAction. Awake caches the RectTransform and
 * creates the handler table, so calls made before Awake fail on null fields. Open and Close are
 * empty virtual hooks for subclasses.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Core.Dialog
{
    public class DialogHandler : MonoBehaviour
    {
        // Type of dialog.
        public const string KEY_RESUME = "resume";
        public const string KEY_QUIT = "quit";
        public const string KEY_RETRY = "retry";
        private RectTransform rectTransform;
        public UnityAction _okCallback;

        public delegate void HandlerEvent();

        private Dictionary<string, HandlerEvent> listHandler;

        /// <summary>
        /// The null checks keep values that were already set from being replaced.
        /// </summary>
        void Awake()
        {
            if (rectTransform == null)
            {
                rectTransform = gameObject.GetComponent<RectTransform>();
            }
            if (listHandler == null)
            {
                listHandler = new Dictionary<string, HandlerEvent>();
            }
        }

        /// <summary>
        /// Scales this dialog's own rect along Y; the optional action runs once the tween
        /// completes.
        /// </summary>
        public void RunScaleY(float end, float duration, UnityAction action = null)
        {
            rectTransform.DOScaleY(end, duration).OnComplete(() =>
            {
                if (action != null)
                {
                    action();
                }
            });
        }

        /// <summary>
        /// The Object variants tween the rect passed in instead of this dialog's own rect.
        /// </summary>
        public void RunScaleXObject(RectTransform rec, float end, float duration, UnityAction action = null)
        {
            rec.DOScaleX(end, duration).OnComplete(() =>
            {
                if (action != null)
                {
                    action();
                }
            });
        }

        /// <summary>
        /// Unlike the other Run methods, this one calls action without a null check, so a non-null
        /// action is required.
        /// </summary>
        public void RunAnimation(Vector2 end, float duration, UnityAction action)
        {
            // The false argument turns off DOTween snapping, so positions are not rounded to whole
            // numbers.
            rectTransform.DOAnchorPos(end, duration, false).OnComplete(() =>
            {
                action();
            });
        }

        public void RunAnimationX(float end, float duration, UnityAction action = null)
        {
            rectTransform.DOAnchorPosX(end, duration, false).OnComplete(() =>
            {
                if (action != null)
                {
                    action();
                }
            });
        }

        public void RunAnimationY(float end, float duration, UnityAction action = null)
        {
            rectTransform.DOAnchorPosY(end, duration, false).OnComplete(() =>
            {
                if (action != null)
                {
                    action();
                }
            });
        }

        public void RunAnimationYObject(RectTransform rec, float end, float duration, UnityAction action = null)
        {
            rec.DOAnchorPosY(end, duration, false).OnComplete(() =>
            {
                if (action != null)
                {
                    action();
                }
            });
        }

        public void RunAnimationXObject(RectTransform rec, float end, float duration, UnityAction action = null)
        {
            rec.DOAnchorPosX(end, duration, false).OnComplete(() =>
            {
                if (action != null)
                {
                    action();
                }
            });
        }

        /// <summary>
        /// Handlers are keyed by method name; adding a second handler whose method has the same
        /// name throws.
        /// </summary>
        public void AddAction(HandlerEvent evt)
        {
            listHandler.Add(evt.Method.Name, evt);
        }

        public void RemoveAction(HandlerEvent evt)
        {
            listHandler.Remove(evt.Method.Name);
        }

        /// <summary>
        /// Run animation.
        /// </summary>
        public void RunAni(Vector2 end, float duration, string key)
        {
            rectTransform.DOAnchorPos(end, duration, false).OnComplete(() =>
            {
                Run(key);
            });
        }

        public void RunAniX(float end, float duration, string key)
        {
            rectTransform.DOAnchorPosX(end, duration, false).OnComplete(() =>
            {
                Run(key);
            });
        }

        /// <summary>
        /// When no key is given, the tween runs and nothing is called afterward.
        /// </summary>
        public void RunAniY(float end, float duration, string key = "")
        {
            rectTransform.DOAnchorPosY(end, duration, false).OnComplete(() =>
            {
                if (!key.Equals(string.Empty))
                {
                    Run(key);
                }
            });
        }

        /// <summary>
        /// Keys with no registered handler are skipped without error.
        /// </summary>
        private void Run(string key)
        {
            if (listHandler.ContainsKey(key))
            {
                listHandler[key]();
            }
        }

        /// <summary>
        /// Empty here; subclasses override Open and Close to show or hide the dialog.
        /// </summary>
        public virtual void Close()
        {

        }

        public virtual void Open()
        {

        }
    }
}
