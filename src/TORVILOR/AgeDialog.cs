/*
 * Shows an age-entry keypad in a Chinese or English prefab and reports the typed age when OK is
 * pressed. ShowDialog attaches the component at runtime. SuperStart then wires each child Button
 * of "NumberBtns", plus "ok" and "age_delete", to OnButtonClick, which dispatches on the
 * GameObject name. Entry holds at most two digits with no leading zero, and the OK button stays
 * hidden while the entry is empty. On OK, once the hide completes, the callback runs and an
 * analytics event carrying the entered string is sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace TORVILOR
{
public class AgeDialog : PopupBoxBase
    {
        [HideInInspector]
        public ED_Void clickCallback;

        protected GameObject NumberBtns;


        protected Button mOkBtn;

        protected Button mDeleteBtn;
        protected string ageStr=string.Empty;
        protected Text ageLabel;

        protected bool isChinese;

        public static AgeDialog ShowDialog(bool isChinese ,ED_Void callback)
        {
            GameObject go = GameObject.Find("UI Root");
            if (isChinese)
            {
                go = WJUtils.InstantiatePrefab("UI/Prefabs/age_cn", go);
            }
            else
            {
                go = WJUtils.InstantiatePrefab("UI/Prefabs/age_eng", go);
            }
            
            // clickCallback and isChinese are set right after AddComponent. They are first read in
            // the click handlers.
            AgeDialog dialog = go.AddComponent<AgeDialog>();
            dialog.clickCallback = callback;
            dialog.isChinese = isChinese;
            dialog.Show();
            return dialog;
        }

        static Dictionary<string, int> np = new Dictionary<string, int>() {
        {"number_0", 0},
        {"number_1", 1},
        {"number_2", 2},
        {"number_3", 3},
        {"number_4", 4},
        {"number_5", 5},
        {"number_6", 6},
        {"number_7", 7},
        {"number_8", 8},
        {"number_9", 9}
        };

        protected override void SuperAwake()
        {
            base.SuperAwake();

            
        }
        protected override void SuperStart()
        {
            base.SuperStart();
            NumberBtns = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "NumberBtns");

            // Children without a Button are skipped. Each foreach iteration captures its own item,
            // so every listener passes its own button.
            foreach (Transform item in NumberBtns.transform)
            {
                if (item.GetComponent<Button>() != null)
                {
                    item.GetComponent<Button>().onClick.AddListener(() =>
                   {
                       OnButtonClick(item.GetComponent<Button>());
                   });
                }   
            }

            mOkBtn = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "ok").GetComponent<Button>();
            // OK stays hidden until the first digit is entered.
            mOkBtn.gameObject.SetActive(false);
          
            mOkBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                OnButtonClick(mOkBtn);
            });

            mDeleteBtn = WJUtils.FindComponent<Button>(gameObject, "age_delete");
            mDeleteBtn.onClick.AddListener(() =>
            {
                OnButtonClick(mDeleteBtn);
            });
            ageLabel = WJUtils.FindComponent<Text>(gameObject, "age_text");
            ageLabel.text = ageStr;

        }



        protected void OnButtonClick(Button curbutton)
        {
            string objName = curbutton.gameObject.name;
            switch (objName)
            {
                case "number_0":
                case "number_1":
                case "number_2":
                case "number_3":
                case "number_4":
                case "number_5":
                case "number_6":
                case "number_7":
                case "number_8":
                case "number_9":
                    Common.PlaySoundEffect("general:004");
                    // Split returns the text after the underscore; for example, "number_7" yields
                    // "7".
                    string curNumber = objName.Split('_')[1];
                    // Worked sequence: a 0 on an empty entry is ignored, 1 then 0 gives "10", and
                    // any further digit is dropped because the length is already 2. The sound
                    // still plays and the label is rewritten.
                    if (ageStr.Length < 2)
                    {
                        if (ageStr.Length == 0&& objName=="number_0")
                        {
                            ageStr = string.Empty;
                        }
                        else
                        {
                            ageStr = ageStr + curNumber;
                        }
                        
                    }
                    // Shows OK once there is at least one digit.
                    if (!mOkBtn.gameObject.activeSelf&& ageStr != string.Empty)
                    {
                        mOkBtn.gameObject.SetActive(true);
                    }
                    ageLabel.text = ageStr;
                    break;
                case "ok":
                    Common.PlaySoundEffect("general:004");
                    // The callback and the analytics event both wait for the hide. The event key
                    // is "ageCN" or "ageEN" by language, and the value is the raw entered string.
                    Hide(()=>
                    {
                        if (clickCallback != null)
                        {
                            clickCallback();
                        }
                        if (isChinese)
                        {
                            WJUtils.UmengEvent("ageCN", ageStr);
                        }
                        else
                        {
                            WJUtils.UmengEvent("ageEN", ageStr);
                        }
                    }, false);

                    break;
                case "age_delete":
                    Common.PlaySoundEffect("general:004");
                    // Clears the whole entry rather than the last digit, and hides OK again.
                    ageStr = string.Empty;
                    ageLabel.text = ageStr;
                    mOkBtn.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }




    }
}
