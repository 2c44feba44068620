/*
 * Singleton that keeps its GameObject alive across scene loads from Awake. GameStart runs from
 * Start, and GameStart and GameStop are empty hooks for game-wide setup and teardown.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

namespace TORVILOR
{
    public class GameManager : MonoSingleton<GameManager>
    {
        public GameManager() { }
        void Awake()
        {
            GameAwake();
        }

        void Start()
        {
            GameStart();
        }
        //在Load场景时调用
        public void GameAwake()
        {
            DontDestroyOnLoad(gameObject);
        }

        //Load场景结束，跳转场景前进行调用
        public void GameStart()
        {
           
        }

        //退出整个游戏前调用
        public void GameStop()
        {
        }

    }
}
