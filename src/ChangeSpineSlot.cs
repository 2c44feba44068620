/*
 * On Start, makes the Spine slot named by slot show the assigned Texture2D in place of its current
 * image. CreateRegion builds an AtlasRegion that covers the whole texture on a one-page atlas.
 * CreateRegionAttachmentByTexture points the slot's existing RegionAttachment at such a region,
 * whose page carries a new Sprites/Default material holding the texture.
 * CreateMeshAttachmentByTexture instead builds a copy of a MeshAttachment with the same geometry
 * and puts the copy on the slot. Each returns that material, or null when the slot, texture or
 * attachment type does not fit.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class ChangeSpineSlot : MonoBehaviour
{
    private Material m;
    public Texture2D texture;
    protected SkeletonAnimation _skeletonAnimation;
    protected AtlasRegion attachment;
    /// <summary>
    /// Slot name looked up in Start; if it matches no slot, the lookup passes a null slot and
    /// nothing is changed.
    /// </summary>
    private string slot = "daoju";
    // Use this for initialization
    void Start()
    {
        attachment = CreateRegion(texture);
        // Must run before the slot lookup below, and needs a SkeletonAnimation on this same
        // GameObject.
        _skeletonAnimation = GetComponent<SkeletonAnimation>();
        m = CreateRegionAttachmentByTexture(_skeletonAnimation.skeleton.FindSlot(slot), texture);
    }

    /// <summary>
    /// Region, original and page sizes all equal the texture size, so the region has no packing
    /// margin. For example, a 256x128 texture gives a 256x128 region on a 256x128 page. UVs are
    /// left for the callers to set.
    /// </summary>
    AtlasRegion CreateRegion(Texture2D texture)
    {
        AtlasRegion region = new AtlasRegion();

        region.width = texture.width;
        region.height = texture.height;
        region.originalWidth = texture.width;
        region.originalHeight = texture.height;

        region.rotate = false;

        region.page = new AtlasPage();
        region.page.name = texture.name;
        region.page.width = texture.width;
        region.page.height = texture.height;

        // Clamping keeps samples at the 0 and 1 edges from wrapping to the far side of the
        // texture.
        region.page.uWrap = TextureWrap.ClampToEdge;
        region.page.vWrap = TextureWrap.ClampToEdge;

        return region;
    }

    Material CreateRegionAttachmentByTexture(Slot slot, Texture2D texture)
    {
        if (slot == null)
        {
            return null;
        }

        if (texture == null)
        {
            return null;
        }

        // The as cast turns a mesh attachment, any other type or an empty slot into null.
        RegionAttachment attachment = slot.Attachment as RegionAttachment;

        if (attachment == null)
        {
            return null;
        }
        // Changes the slot's existing attachment object in place instead of creating a new one.
        attachment.RendererObject = CreateRegion(texture);
        // Maps the attachment over the full texture, from 0 to 1 on both axes, with no rotation.
        attachment.SetUVs(0f, 1f, 1f, 0f, false);
        Material material = new Material(Shader.Find("Sprites/Default"));
        material.mainTexture = texture;

        (attachment.RendererObject as AtlasRegion).page.rendererObject = material ;

        slot.Attachment = attachment;
        return material;
    }


    /// <summary>
    /// Builds a fresh MeshAttachment with the old one's name and copies its bones, triangles,
    /// vertices and UVs. The original attachment object is left untouched; only the slot ends up
    /// pointing at the copy.
    /// </summary>
    Material  CreateMeshAttachmentByTexture(Slot slot, Texture2D texture)
    {
        if (slot == null)
        {
            return null;
        }

        MeshAttachment attachment = slot.Attachment as MeshAttachment;

        if (attachment == null || texture == null)
        {
            return null;
        }

        MeshAttachment meshAttachment = new MeshAttachment(attachment.Name);
        meshAttachment.RendererObject = CreateRegion(texture);
        meshAttachment.Path = attachment.Path
        ;
        meshAttachment.Bones = attachment.Bones
        ;
        meshAttachment.Edges = attachment.Edges
        ;
        meshAttachment.Triangles = attachment.triangles;
        meshAttachment.Vertices = attachment.Vertices
        ;
        meshAttachment.WorldVerticesLength = attachment.WorldVerticesLength
        ;
        meshAttachment.HullLength = attachment.HullLength
        ;
        // Region bounds cover the full texture, unrotated, in the same way as SetUVs in the region
        // variant.
        meshAttachment.RegionRotate = false;
        meshAttachment.RegionU = 0.0f;
        meshAttachment.RegionV = 1.0f;
        meshAttachment.RegionU2 = 1.0f;
        meshAttachment.RegionV2 = 0.0f;
        meshAttachment.RegionUVs = attachment.RegionUVs
        ;

        // Must come after the region bounds and RegionUVs are set, because it maps RegionUVs into
        // those bounds.
        meshAttachment.UpdateUVs();

        //Set Material
        Material material = new Material(Shader.Find("Sprites/Default"));
        material.mainTexture = texture;

        (meshAttachment.RendererObject as AtlasRegion).page.rendererObject = material;

        //Set to Slot
        slot.Attachment = meshAttachment;
        return material;
    }




}
