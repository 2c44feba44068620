// The game's own names for P001's scene objects and photo-edit tabs: each member's name is the name looked up.
namespace TORVILOR
{
    /// <summary>
    /// Objects P001Scene finds by name; GameObjectName.X.ToString() is the object's name.
    /// </summary>
    public enum GameObjectName
    {
        Art,
        PhotoPanel,
        PhotoCamera,
        PhotoQuad,
        Camera,
        UIPiciconContainer,
        P001SnapshotUI,
        FilterEffect,
        Mask,
        Plane,
        Photo,
        ButtonClose,
        BottonButtonsCn,
        BottonButtonsEng,
        ButtonPhotos,
        ButtonEmail,
        ButtonShow,
        ButtonShare,
        SnapshotBG,
        Effect,
        TakePhotoBtn,
        PrincessRoot,
        PrinceRoot,
        CameraPanel,
        P001_BackGround_01,
        P001_BackGround_02,
        P001_BackGround_03,
        BackGround,
        LeftFlyOutPos,
        RightFlyOutPos,
        BackCollider,
        PiciconBasePos,
        finger,
        Princess,
        Container,
        PhotoEvent,
    }

    /// <summary>
    /// Keys of ScrollContainer.mLocationTypeBoxs that P001 scrolls back to the top: the move tab
    /// and the filter tab.
    /// </summary>
    public enum SliderContainerType
    {
        FMove,
        Filter,
    }
}
