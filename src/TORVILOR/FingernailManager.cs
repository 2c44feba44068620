/*
 * Static helpers over the hand model under one root. Init must run first: it stores the root and
 * gives all 25 nail meshes (5 fingers × 5 shapes) their two XMCanvas components. ShowFinger then
 * activates one shape on a finger and wraps it in a FingernailElement. RefreshMeshCollider
 * rebuilds every nail collider from the current skinned pose. All lookups go by object names such
 * as A_n and CH_Nails_0n_0m.
 */
using UnityEngine;
namespace TORVILOR
{	
	/// <summary>
	/// 甲面管理器，将所有制作在甲面上的杂乱函数和外部接口精简成易重用的结构
	/// </summary>	
	public class FingernailManager
	{
		//单个甲面枚举
		public enum E_FingernailShape
		{
			eShape1 = 0,
			eShape2,
			eShape3,
			eShape4,
			eShape5,
			/// <summary>
			/// Count equals the number of real shapes, 5, which the loops hard-code.
			/// </summary>
			Count,
		}
		//手指类型
		public enum E_FingernailType
		{
			eThumb = 0,
			eIndex,
			eMiddle,
			eFourth,
			eLittle,
			Count,
		}
		public static GameObject mFingerRoot = null;
		//初始化
		public static void Init(GameObject root)
		{
			mFingerRoot = root;
			GameObject handObj = WJUtils.FindGameObjectByName(mFingerRoot, "Hand");
			for (int i = 0; i < 5; i++)
			{
				GameObject fingerObj = WJUtils.FindGameObjectByName(handObj, "A_" + (i + 1));
				for (int j = 0; j < 5; j++)
				{
					// Names are 1-based, so i = 2, j = 0 looks up CH_Nails_03_01.
					GameObject nailObj = WJUtils.FindGameObjectByName(fingerObj, "CH_Nails_0" + (i + 1) + "_0" + (j + 1));
					// The add order sets the GetComponents order that FingernailElement relies on.
					nailObj.AddComponent<XMCanvas>().CanvasMaterial = nailObj.GetComponent<Renderer>().materials[1];
                    nailObj.AddComponent<XMCanvas>().CanvasMaterial = nailObj.GetComponent<Renderer>().materials[0];
                }
			}
		}
		//显示并返回单个甲面element
		public static FingernailElement ShowFinger(E_FingernailType type, E_FingernailShape shape)
		{
			FingernailElement _fingernailElement = null;
			int fingerIndex = (int)type;
			// Shape is 0-based and nail names are 1-based, so eShape2 selects CH_Nails_0n_02.
			// Passing Count matches no nail, and the method returns null after hiding all five.
			int nailIndex = (int)shape + 1;
			GameObject handObj = WJUtils.FindGameObjectByName(mFingerRoot, "Hand");
			GameObject fingerObj = WJUtils.FindGameObjectByName(handObj, "A_" + (fingerIndex + 1));
			// This location_0n object is handed to the element as its particle object.
			GameObject f = WJUtils.FindGameObjectByNameInAllChildren(mFingerRoot, "location_0" + (fingerIndex + 1));
			for (int i = 0; i < 5; i++)
			{			
				GameObject nailObj = WJUtils.FindGameObjectByName(fingerObj, "CH_Nails_0" + (fingerIndex + 1) + "_0" + (i + 1));
				if (i + 1 == nailIndex)
				{
					nailObj.SetActive(true);
					_fingernailElement = new FingernailElement(nailObj, type, shape,f);
					// Replaces the ring found by the constructor with one searched from the root.
					_fingernailElement.RingBindObject = WJUtils.FindGameObjectByNameInAllChildren(mFingerRoot, "location_0" + (fingerIndex + 1) + "_ring");			
				}
				else
				{
					nailObj.SetActive(false);				
				}								
			}
			return _fingernailElement;
		}
		//刷新甲面碰撞数据
		public static void RefreshMeshCollider()
		{			
			GameObject handObj = WJUtils.FindGameObjectByName(mFingerRoot, "Hand");
			for (int i = 0; i < 5; i++)
			{
				GameObject fingerObj = WJUtils.FindGameObjectByName(handObj, "A_" + (i + 1));
				for (int j = 0; j < 5; j++)
				{
					GameObject nailObj = WJUtils.FindGameObjectByName(fingerObj, "CH_Nails_0" + (i + 1) + "_0" + (j + 1));

					MeshCollider meshCollider = nailObj.GetComponent<MeshCollider>();
					SkinnedMeshRenderer skin = nailObj.GetComponent<SkinnedMeshRenderer>();
					// Bakes the current skinned pose into a new Mesh so the collider matches it;
					// inactive nails are baked as well.
					Mesh mh = new Mesh();
					skin.BakeMesh(mh);
					meshCollider.sharedMesh = mh;				
				}
			}
		}
	}
}
