/*
 * Builds a character from its actor type: loads the matching prefab from Resources, instantiates
 * it, makes sure it carries the matching actor component and hands the caller's parameter to that
 * component's Init.
 */
using UnityEngine;

namespace TORVILOR
{
    public class ActorFactory
    {
        /// <summary>
        /// Returns null for any type other than Princess or Prince. Init runs straight after
        /// Instantiate, so for an active prefab the component's Awake has already run and its Start
        /// has not; for PrinceRole the scene lookups are done but the outfit is only put on at
        /// Start.
        /// </summary>
        public static AActor CreateActor(ActorType type, object param)
        {
            AActor res = null;
            switch (type)
            {
                case ActorType.Princess:
                    {
                        string path = "Entities/Character/Prefab/";
                        string name = "Princess";
    
                        GameObject go = Resources.Load<GameObject>(path + name);
                        var character = GameObject.Instantiate(go) as GameObject;
                        var actor =  character.GetComponent<PrincessActor>();
                        // Adds the component when the prefab lacks it, so either kind of prefab
                        // yields a usable actor.
                        if(actor == null)
                        {
                            actor = character.AddComponent<PrincessActor>();
                        }
                        res = actor;
                        res.Init(param);
                    }
                    break;
                
                case ActorType.Prince:
                    {
                        string path = "Entities/Character/Prefab/";
                        string name = "Prince";
    
                        GameObject go = Resources.Load<GameObject>(path + name);
                        var character = GameObject.Instantiate(go) as GameObject;
                        var actor =  character.GetComponent<PrinceRole>();
                        if(actor == null)
                        {
                            actor = character.AddComponent<PrinceRole>();
                        }
                        res = actor;
                        res.Init(param);
                    }
                    break;
            }

            return res;
        }
    }
}
