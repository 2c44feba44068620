/*
 * Plays the all-done effect. Input under "UI Root" is switched off, and a line effect and a sound
 * play. One second later a heart effect flies to the "Goback" button and bursts there, then input
 * comes back on and OnEffectComplete is raised. Awake must run first to find the UI root and the
 * button.
 */
using DG.Tweening;

namespace TORVILOR {
    public class PlayProgressBarParticles : UnityEngine.MonoBehaviour {
        public UnityEngine.GameObject mHomeBtnGo;
        public UnityEngine.GameObject mUIRoot;
        public UnityEngine.ParticleSystem mEffect1;
        public UnityEngine.ParticleSystem mEffect2;
        public UnityEngine.ParticleSystem mEffect3;
        public UnityEngine.ParticleSystem mEffect4;
        
        /// <summary>
        /// Raised once the heart has burst at the home button and input is back on.
        /// </summary>
        public event TORVILOR.PlayProgressBarParticles.EffectComplete OnEffectComplete;

        private void Awake() {
            mUIRoot = UnityEngine.GameObject.Find("UI Root");
            mHomeBtnGo = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "Goback");
        }

        public void PlayFullParitcles() {
            UnityEngine.GameObject uiRoot = UnityEngine.GameObject.Find("UI Root");
            // Input stays off for about three seconds: the 1 s Invoke, the 1 s tween delay and the
            // 1 s move.
            uiRoot.GetComponentInChildren<UnityEngine.EventSystems.EventSystem>().enabled = false;
            Common.PlaySoundEffect("general:010");
            mEffect1 = Common.ShowParticles("Particles/general/gfx178_finishall_01line", mUIRoot, 5f, false);
            Invoke("DelayShowHeart", 1f);
        }

        protected void DelayShowHeart() {
            mEffect3 = Common.ShowParticles("Particles/general/gfx178_finishall_heart", mUIRoot, -1f, false);
            mEffect3.transform.localPosition = UnityEngine.Vector3.one;
            mEffect3.Play();
            mEffect3.transform.DOKill(false);
            mEffect3.transform.DOMove(mHomeBtnGo.transform.position, 1f, false).SetDelay(1f).OnComplete(() => {
                mEffect3.Stop();
                mEffect3.gameObject.SetActive(false);
                mEffect4 = Common.ShowParticles("Particles/general/gfx178_finishall_03boom", mUIRoot, -1f, false);
                mEffect4.transform.position = mHomeBtnGo.transform.position;
                UnityEngine.GameObject uiRoot = UnityEngine.GameObject.Find("UI Root");
                // Input comes back only here, after the heart arrives, and the listeners are
                // called after it is on.
                uiRoot.GetComponentInChildren<UnityEngine.EventSystems.EventSystem>().enabled = true;
                if (OnEffectComplete != null) {
                    OnEffectComplete();
                }
            });
        }
        
        public delegate void EffectComplete();
    }
}
