// Stand-in for the maker's native side (numbered actions, more-games, award and for-parents dialogs, the gift-code dialog): each call is recorded and logged; a gift code is redeemed only by a test's own call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NativeServices
{
    public static class NativeActions
    {
        // e.g. "CallAction_Void(16, )", "ShowMoreGameDialog(bundle, url)", "OpenGiftCode()".
        public static readonly List<string> Calls = new List<string>();

        static readonly List<Action> sGiftCodes = new List<Action>();

        static NativeActions()
        {
            Player.Resetting += () =>
            {
                Calls.Clear();
                sGiftCodes.Clear();
            };
        }

        public static void Call(string name, params object[] args)
        {
            string call = name + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Debug.Log("[NativeActions] " + call);
        }

        // The gift-code dialog opens; onRedeemed is raised only if a test redeems a code.
        public static void OpenGiftCode(Action onRedeemed)
        {
            Call("OpenGiftCode");
            sGiftCodes.Add(onRedeemed);
        }

        // Test-only: the open gift-code dialog accepts a code. False if none is open.
        public static bool RedeemGiftCode()
        {
            if (sGiftCodes.Count == 0)
            {
                return false;
            }
            Action onRedeemed = sGiftCodes[0];
            sGiftCodes.RemoveAt(0);
            Debug.Log("[NativeActions] gift code redeemed");
            if (onRedeemed != null)
            {
                onRedeemed();
            }
            return true;
        }
    }
}
