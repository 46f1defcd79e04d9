/*
 * Adds OnDestroyEx and OnDisableEx hooks. They receive whether the active scene is loaded at that
 * moment, so subclasses can handle scene teardown separately.
 */
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace QuateRel.UI.Controls
{
    public class UIBehaviuorEx : UIBehaviour
    {
        protected override void OnDestroy()
        {
            base.OnDestroy();

            // The base cleanup runs first, then the hook, with a flag read at call time.
            OnDestroyEx(SceneLoaded());
        }

        protected virtual void OnDestroyEx(bool sceneLoaded)
        {
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            OnDisableEx(SceneLoaded());
        }

        protected virtual void OnDisableEx(bool sceneLoaded)
        {
        }

        private static bool SceneLoaded()
        {
            return SceneManager.GetActiveScene().isLoaded;
        }
    }
}
