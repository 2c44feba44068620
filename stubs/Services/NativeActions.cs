// Stand-in for the maker's native side (numbered actions, more-games, award and for-parents dialogs, the gift-code dialog): each call is recorded and logged; no gift code is redeemed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NativeServices
{
    public static class NativeActions
    {
        // e.g. "CallAction_Void(16, )", "ShowMoreGameDialog(bundle, url)", "OpenGiftCode()".
        public static readonly List<string> Calls = new List<string>();

        static NativeActions()
        {
            Player.Resetting += () => Calls.Clear();
        }

        public static void Call(string name, params object[] args)
        {
            string call = name + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Debug.Log("[NativeActions] " + call);
        }

        // The gift-code dialog opens; no code is entered, so onRedeemed is never raised.
        public static void OpenGiftCode(Action onRedeemed)
        {
            Call("OpenGiftCode");
        }
    }
}
