/*
 * Shows two store preview images, left and right, that fade in and then cycle through four
 * pictures chosen by store type. InitIamge sets the type, and Init builds the four resource names,
 * loads the first two and schedules each side to start at a different delay. Each side then turns
 * fully opaque, sets its Animator's Start flag and swaps its picture on a repeating timer.
 * ChangeLeft and ChangeRight both advance the same mIndex, so together the two sides walk one
 * shared rotation through the array.
 */
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;

public class PopImage : MonoBehaviour
{
    protected Store.StoreType mStoreType;
    protected string[] mImageArray;
    protected string mPictureStr = string.Empty;
    /// <summary>
    /// Starts at 2 because Init already shows entries 0 and 1, so the first swap loads entry 2.
    /// </summary>
    protected int mIndex = 2;
    protected RawImage mLeftImage;
    protected RawImage mRightIamge;
    // Use this for initialization
    void Awake()
    {
        mLeftImage = WJUtils.FindComponent<RawImage>(gameObject, "LeftImage");
        mRightIamge = WJUtils.FindComponent<RawImage>(gameObject, "RightImage");
        // Near-transparent until StartPlayLeft and StartPlayRight set alpha to 1.
        mLeftImage.color = new Color(1, 1, 1, 0.01f);
        mRightIamge.color = new Color(1, 1, 1, 0.01f);
    }

    public void InitIamge(Store.StoreType storeType)
    {
        mStoreType = storeType;
        Init();
    }

    protected void ChangeIamge(string imageName, bool left)
    {
        if (left)
        {
            mLeftImage.texture = Resources.Load("UI_new/p022_Store/" + imageName) as Texture;
            mLeftImage.SetNativeSize();
        }
        else
        {
            mRightIamge.texture = Resources.Load("UI_new/p022_Store/" + imageName) as Texture;
            mRightIamge.SetNativeSize();
        }
    }

    protected void Init()
    {
        mImageArray = new string[4];
        if (mStoreType == Store.StoreType.Spa)
        {
            mPictureStr = "p022_015_";
        }else if(mStoreType == Store.StoreType.Nail)
        {
            mPictureStr = "p022_014_";
        }

        mImageArray[0] = mPictureStr + "01";
        mImageArray[1] = mPictureStr + "02";
        mImageArray[2] = mPictureStr + "03";
        mImageArray[3] = mPictureStr + "04";
        ChangeIamge(mImageArray[0], true);
        ChangeIamge(mImageArray[1], false);

        Invoke("StartPlayLeft", 0.5f);
        Invoke("StartPlayRight", 2.4665f);
    }
    protected void StartPlayLeft()
    {
        mLeftImage.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
        mLeftImage.gameObject.GetComponent<Animator>().SetBool("Start",true);
        InvokeRepeating("ChangeLeft", 3.8f, 3.933f);
    }

    protected void StartPlayRight()
    {
        mRightIamge.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
        mRightIamge.gameObject.GetComponent<Animator>().SetBool("Start", true);
        InvokeRepeating("ChangeRight", 3.8f, 3.933f);
    }

    protected void ChangeLeft()
    {
        ChangeIamge(mImageArray[mIndex], true);
        // Wraps 3 back to 0, so with the left and right timers interleaved the entries loaded go
        // 2, 3, 0, 1, 2 and so on.
        mIndex = (mIndex + 1) % 4;
    }

    protected void ChangeRight()
    {
        ChangeIamge(mImageArray[mIndex], false);
        mIndex = (mIndex + 1) % 4;
    }
}
