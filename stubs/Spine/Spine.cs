// Stand-in for the Spine runtime (spine-csharp): skeleton data, animation state with timed tracks, slots and attachments.
using System;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// Models Spine skeleton data and animation playback without drawing anything. SkeletonData
    /// hands out animations by name. AnimationState keeps one TrackEntry per track index, and
    /// Update adds delta to each entry's time and raises Complete as its animation's duration
    /// passes. A Complete handler that replaces or clears its own track stops further Complete
    /// calls for the old entry within that Update. The attachment and atlas types only hold the
    /// values set on them.
    /// </summary>
    public class Animation
    {
        public string name;
        public float duration;

        public Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }
    }

    // The data of one skeleton. Animations have no source file here: asking for a name creates it,
    // lasting DefaultDuration seconds.
    public class SkeletonData
    {
        public const float DefaultDuration = 1f;

        private readonly List<Animation> animations = new List<Animation>();

        public Animation FindAnimation(string animationName)
        {
            if (string.IsNullOrEmpty(animationName))
            {
                return null;
            }
            Animation a = animations.Find(x => x.name == animationName);
            if (a == null)
            {
                a = new Animation(animationName, DefaultDuration);
                animations.Add(a);
            }
            return a;
        }
    }

    public class Slot
    {
        public Attachment Attachment { get; set; }
    }

    public class Skeleton
    {
        public float a = 1f;

        public Skeleton(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; private set; }

        public float A { get { return a; } set { a = value; } }

        // No slot data is loaded here, so the skeleton has no slots to find.
        public Slot FindSlot(string slotName)
        {
            return null;
        }

        // Skins change only what is drawn, which the stand-in does not draw.
        public void SetSkin(string skinName)
        {
        }
    }

    public class TrackEntry
    {
        public Animation animation;
        public bool loop;
        internal float trackTime;
        internal int completions;

        internal TrackEntry(Animation animation, bool loop)
        {
            this.animation = animation;
            this.loop = loop;
        }
    }

    // Plays one animation per track; Update advances them and raises Complete each time an
    // animation's duration passes (once if not looping, every round if looping).
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Complete;

        private readonly SkeletonData data;
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = data.FindAnimation(animationName);
            if (animation == null)
            {
                throw new ArgumentException("Animation not found: " + animationName, "animationName");
            }
            return SetAnimation(trackIndex, animation, loop);
        }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null)
            {
                throw new ArgumentNullException("animation");
            }
            TrackEntry entry = new TrackEntry(animation, loop);
            Replace(trackIndex, entry);
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            Replace(trackIndex, null);
        }

        private void Replace(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            tracks[trackIndex] = entry;
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null)
                {
                    continue;
                }
                entry.trackTime += delta;
                float d = entry.animation.duration;
                int due;
                if (entry.loop)
                {
                    // A zero-length loop completes once per update.
                    due = d > 0f ? (int)(entry.trackTime / d) : entry.completions + 1;
                }
                else
                {
                    due = entry.trackTime >= d ? 1 : 0;
                }
                while (entry.completions < due && tracks[i] == entry)
                {
                    entry.completions++;
                    if (Complete != null)
                    {
                        Complete(entry);
                    }
                }
            }
        }
    }

    public abstract class Attachment
    {
        protected Attachment(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class RegionAttachment : Attachment
    {
        public RegionAttachment(string name) : base(name)
        {
        }

        public object RendererObject { get; set; }

        // Texture coordinates only shape drawing, which the stand-in does not do.
        public void SetUVs(float u, float v, float u2, float v2, bool rotate)
        {
        }
    }

    public class VertexAttachment : Attachment
    {
        public VertexAttachment(string name) : base(name)
        {
        }

        public int[] Bones { get; set; }
        public float[] Vertices { get; set; }
        public int WorldVerticesLength { get; set; }
    }

    public class MeshAttachment : VertexAttachment
    {
        public int[] triangles;

        public MeshAttachment(string name) : base(name)
        {
        }

        public object RendererObject { get; set; }
        public string Path { get; set; }
        public int[] Edges { get; set; }
        public int HullLength { get; set; }
        public bool RegionRotate { get; set; }
        public float RegionU { get; set; }
        public float RegionV { get; set; }
        public float RegionU2 { get; set; }
        public float RegionV2 { get; set; }
        public float[] RegionUVs { get; set; }

        public int[] Triangles
        {
            get { return triangles; }
            set { triangles = value; }
        }

        // Texture coordinates only shape drawing, which the stand-in does not do.
        public void UpdateUVs()
        {
        }
    }

    public enum TextureWrap
    {
        ClampToEdge
    }

    public class AtlasPage
    {
        public string name;
        public int width, height;
        public TextureWrap uWrap, vWrap;
        public object rendererObject;
    }

    public class AtlasRegion
    {
        public AtlasPage page;
        public int width, height;
        public int originalWidth, originalHeight;
        public bool rotate;
    }
}
