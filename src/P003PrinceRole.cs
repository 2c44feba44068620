/*
 * Runs the prince role's setup in fixed order: bones, dresses, dress-up, then body.
 */
using UnityEngine;
using TORVILOR;

public class P003PrinceRole : PrinceRole
{
    protected override void SuperStart()
    {
        InitBones();
        InitDresses();
        IntiDressUp();
        InitBody();
    }
}
