/*
 * Bundles what belongs to one visible nail mesh. That is its two XMCanvas components and their
 * materials, the ring and diamond anchor objects under the CH_Hand ancestor, a particle object,
 * finger and shape enums, and blank textures sized to each canvas's main texture. The constructor
 * does all lookups once. It needs a nail that already carries two XMCanvas components, as
 * FingernailManager.Init adds, and a renderer with at least two materials.
 */
using System;
using UnityEngine;
/// <summary>
/// 单个甲面模型结构体
/// </summary>
namespace TORVILOR
{	
	public class FingernailElement
	{
		//单个甲面模型
		public GameObject ShapeObject;
		//Finger画布组件
        public XMCanvas FingerCanvas;
		//Texture画布组件
		public XMCanvas TextureCanvas;
		//主Texture缓冲
		public Texture2D _saveTexture;
        //是否保存过表面映射
		public bool _isSaved;
		//绑定的戒指
		public GameObject RingBindObject;
		//甲面粒子特效
		public GameObject ParticleObject;
        //甲面关联的钻石
        public GameObject DiamondBindObject;
        //手指类型
        public FingernailManager.E_FingernailType FingerType;
        //甲面类型
        public FingernailManager.E_FingernailShape FingerShape;
        //屏幕截图
        public Texture2D saveTexture;
        //是否保存过
        public bool isSaved;
        //是否画布修改
        public bool isDirty;

        //当前戴的戒指
        public string CurWearRing;

        public FingernailElement(GameObject oj, FingernailManager.E_FingernailType type,FingernailManager.E_FingernailShape shape, GameObject particleObj)
		{
			ShapeObject = oj;
            // Order matters here: the first XMCanvas pairs with material 1 and the second with
            // material 0, matching the order Init adds them.
            FingerCanvas = ShapeObject.GetComponents<XMCanvas>()[0];
            FingerCanvas.CanvasMaterial = ShapeObject.GetComponent<Renderer>().materials[1];
            TextureCanvas = ShapeObject.GetComponents<XMCanvas>()[1];
            TextureCanvas.CanvasMaterial = ShapeObject.GetComponent<Renderer>().materials[0];
            FingerType = type;
            FingerShape = shape;		
			ParticleObject = particleObj;		

			//手指关联戒指
			string shapeName = oj.transform.parent.name;
			// The finger number is read from the parent's name after the first underscore. A
			// parent named A_3 gives 3, so the ring name is location_03_ring and the diamond root
			// is location_03.
			int curFingerIndex = int.Parse(shapeName.Split('_')[1]); 
						
			string ringName = "location_0" + curFingerIndex + "_ring";
			RingBindObject = WJUtils.FindGameObjectByNameInAllChildren(GPFUtils.FindGameObjectByNameInAllParent(oj,"CH_Hand").gameObject, ringName);			
			//设置钻石根节点
			string diamondName = "location_0" + curFingerIndex;
			DiamondBindObject = WJUtils.FindGameObjectByNameInAllChildren(GPFUtils.FindGameObjectByNameInAllParent(oj,"CH_Hand").gameObject, diamondName);

			//生成截屏Texture
            Texture mainTex = FingerCanvas.CanvasMaterial.GetTexture("_MainTex");
            saveTexture = new Texture2D(mainTex.width, mainTex.height);
            Texture tex = TextureCanvas.CanvasMaterial.GetTexture("_MainTex");
            _saveTexture = new Texture2D(tex.width, tex.height);
        }		
	}
}
