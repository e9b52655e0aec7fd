/*
 * Base class for scene controllers. On Awake it becomes the static Instance, resizes the camera
 * through a subclass hook and loads the sound flag. LoadScene turns sound off.
 */
using UnityEngine;
using Core.Model;
namespace Core.View {
    public abstract class SceneBase : MonoBehaviour{
        public static SceneBase Instance;
		
		protected SceneBase()
        {
        }

        private void Awake()
        {
            // Each Awake overwrites Instance, so it refers to the scene that woke most recently.
            Instance = this;
            ResizeCamera();
            SoundManager.isSound = DataManager.IsSound();
        }



        public virtual void ExitEvent()
        {
        }

        public virtual void LoadScene()
        {
            SoundManager.isSound = false;
        }

        public virtual void ResizeCamera()
        {
        }
    }
}
