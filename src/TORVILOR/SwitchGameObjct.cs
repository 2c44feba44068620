/*
 * Singleton component that swaps which of two scene objects is visible: each configured pair has
 * an origin and a destination, and a switch hides the origin and shows the destination. Awake
 * applies every pair in autoList once when autoReplace is on, while the Switch overloads find a
 * pair in switchList by the names of both objects. The plain overloads return the destination; the
 * generic ones instead pass back a component of type T from the destination through a ref
 * parameter. All of them do the actual toggling through SetActive.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TORVILOR
{
    public class SwitchGameObjct :  MonoSingleton<SwitchGameObjct>
    {
        /// <summary>
        /// 需要替换的对象列表
        /// </summary>
        public RRangeGameObjectList switchList = new RRangeGameObjectList();

		public RRangeGameObjectList autoList= new RRangeGameObjectList();


        public bool autoReplace = true;

		void Awake()
		{
			if( autoList.List.Count>0 && autoReplace )
			{
				foreach( RangeOfGameObject obj in autoList.List )
				{
					SetActive( obj.Origin, obj.Dest );
				}
			}
		}


        /// <summary>
        /// 根据指定的两个对象，切换。返回切换后的目标对象
        /// </summary>
        /// <param name="originName">Origin name.</param>
        /// <param name="destName">Dest name.</param>
        public GameObject Switch(string originName, string destName)
        {
            GameObject origin = null;
            GameObject dest = null;
            foreach (RangeOfGameObject obj in switchList.List)
            {
                // Both names must match the same entry, and the first matching entry in list order
                // wins because the method returns inside the loop.
                if (originName == obj.Origin.name && destName == obj.Dest.name)
                {
                    origin = obj.Origin;
                    dest = obj.Dest;
                }
                else
                {
                    continue;
                }

                SetActive(origin, dest);
                return dest;
            }

            // Reached only when no entry matched, so both values are still null and the error is
            // logged before null is returned.
            if (!origin && !dest)
            {
                Debug.LogError("switch Failed " + destName);
            }

            return null;
        }

        public GameObject Switch(GameObject obj, string destName)
        {
            GameObject origin = null;
            GameObject dest = null;
            // Unlike the string overload, this loop does not stop at a match, so the last matching
            // entry is used. With no match, origin and dest stay null, SetActive does nothing, and
            // null is returned without any log.
            foreach (RangeOfGameObject rang in switchList.List)
            {
                if (obj.name == rang.Origin.name && destName == rang.Dest.name)
                {
                    origin = rang.Origin;
                    dest = rang.Dest;
                }
                else
                {
                    continue;
                }

            }

            SetActive(origin, dest);
            return dest;
        }


        public void Switch<T>(string originName, string destName, ref T change) where T:Component
        {
            GameObject origin = null;
            GameObject dest = null;
            foreach (RangeOfGameObject obj in switchList.List)
            {
                if (originName == obj.Origin.name && destName == obj.Dest.name)
                {
                    origin = obj.Origin;
                    dest = obj.Dest;
                }
                else
                {
                    continue;
                }

                SetActive(origin, dest);
                // The ref argument is replaced only when it already refers to a live component and
                // the destination has a T. A null argument stays null even after a successful
                // switch.
                if (change)
                {
                    T com = null;
                    if (com = dest.GetComponent<T>())
                    {
                        change = com;
                        Debug.Log("Switch Succeed");
                    }
                }

                return;
            }

            if (!origin && !dest)
            {
                Debug.LogError("Switch Failed " + destName);
            }
        }

        public void Switch<T>(GameObject obj, string destName, ref T change) where T:Component
        {
            GameObject origin = null;
            GameObject dest = null;
            foreach (RangeOfGameObject rang in switchList.List)
            {
                if (obj.name == rang.Origin.name && destName == rang.Dest.name)
                {
                    origin = rang.Origin;
                    dest = rang.Dest;
                }
                else
                {
                    continue;
                }

                SetActive(origin, dest);
                if (change)
                {
                    T com = null;
                    if (com = dest.GetComponent<T>())
                    {
                        change = com;
                        Debug.Log("Switch Succeed");
                    }
                }

                return;
            }

            if (!origin && !dest)
            {
                Debug.LogError("Switch Failed " + destName);
            }
        }


        void SetActive(GameObject origin, GameObject dest)
        {
            // Unity's object truth test skips the toggle when either object is null or destroyed,
            // so both objects keep their current states.
            if (origin && dest)
            {
                origin.SetActive(false);
                dest.SetActive(true);
            }
        }
    }
}
