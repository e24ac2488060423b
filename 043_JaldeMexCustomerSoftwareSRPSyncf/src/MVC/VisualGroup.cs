using System;
using System.Collections.Generic;
using System.Drawing;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC
{
    /// <summary>
    /// A path point with flags marking where a link to LinkGroup starts or ends, on its input or
    /// output side.
    /// </summary>
    public class BreakablePointF
    {
        private PointF point;
        private bool isStartInputBreakable;
        private bool isStartOutputBreakable;
        private bool isEndInputBreakable;
        private bool isEndOutputBreakable;
        private SRPGroup linkGroup;

        public BreakablePointF(PointF point, bool isStartInputBreakable, bool isStartOutputBreakable
            , bool isEndInputBreakable, bool isEndOutputBreakable)
        {
            this.point = point;
            this.isStartInputBreakable = isStartInputBreakable;
            this.isEndInputBreakable = isEndInputBreakable;
            this.isStartOutputBreakable = isStartOutputBreakable;
            this.isEndOutputBreakable = isEndOutputBreakable;
        }

        public PointF Point
        {
            get { return point; }
            set { point = value; }
        }
        public bool StartOutputBreakable
        {
            get { return isStartOutputBreakable; }
            set { isStartOutputBreakable = value; }
        }
        public bool StartInputBreakable
        {
            get { return isStartInputBreakable; }
            set { isStartInputBreakable = value; }
        }
        public bool EndOutputBreakable
        {
            get { return isEndOutputBreakable; }
            set { isEndOutputBreakable = value; }
        }
        public bool EndInputBreakable
        {
            get { return isEndInputBreakable; }
            set { isEndInputBreakable = value; }
        }

        public SRPGroup LinkGroup
        {
            get { return linkGroup; }
            set { linkGroup = value; }
        }


    }


    /// <summary>
    /// An outline as a closed ring of points. Its lists record the groups that have a link leaving
    /// (output) or entering (input) at a start point; Merge matches outlines through these lists.
    /// </summary>
    public class VisualGroup
    {
        private BreakablePointF[] path;
        private Collection<SRPGroup> inputBreakablePathIndex;
        private Collection<SRPGroup> outputBreakablePathIndex;

        #region Constructor
        public VisualGroup(PointF[] path)
        {
            this.path = new BreakablePointF[path.Length];
            for (int i = 0; i < path.Length; i++)
                this.path[i] = new BreakablePointF(path[i], false, false, false, false);
            inputBreakablePathIndex = new Collection<SRPGroup>();
            outputBreakablePathIndex = new Collection<SRPGroup>();
        }
        #endregion


        #region Public 
        /// <summary>
        /// Also registers the group in the output list, which is what lets Merge find a shared
        /// link. The point keeps only one LinkGroup, so a later Add on the same index overwrites
        /// it.
        /// </summary>
        public void AddStartOutputBreakablePathIndex(SRPGroup group, int index)
        {
            outputBreakablePathIndex.Add(group);
            path[index].StartOutputBreakable = true;
            path[index].LinkGroup = group;
        }
        public void AddStartInputBreakablePathIndex(SRPGroup group, int index)
        {
            inputBreakablePathIndex.Add(group);
            path[index].StartInputBreakable = true;
            path[index].LinkGroup = group;
        }
        /// <summary>
        /// Only flags the point; unlike the start variants, this does not touch the link lists.
        /// </summary>
        public void AddEndOutputBreakablePathIndex(SRPGroup group, int index)
        {
            path[index].EndOutputBreakable = true;
            path[index].LinkGroup = group;
        }

        public void AddEndInputBreakablePathIndex(SRPGroup group, int index)
        {
            path[index].EndInputBreakable = true;
            path[index].LinkGroup = group;
        }

        /// <summary>
        /// Returns a fresh array of the point positions, so callers cannot change the stored path
        /// through it.
        /// </summary>
        public PointF[] Path()
        {
            PointF[] path = new PointF[this.path.Length];
            for (int i = 0; i < this.path.Length; i++)
            {
                path[i] = this.path[i].Point;
            }
            return path;
        }

        /// <summary>
        /// Fuses this outline with another that shares a link group, and always stores the fused
        /// path in this instance, whichever side is kept. Returns 1 after fusing and 2 when no
        /// shared link is found; in that case nothing is changed.
        /// </summary>
        public int Merge(VisualGroup visualGroupToFusionWith)
        {
            SRPGroup groupcommon = null;
            VisualGroup VGAimToDestroy = null;
            VisualGroup VGKeepMe = null;
            // test input output
            foreach (SRPGroup group in outputBreakablePathIndex)
            {
                if (visualGroupToFusionWith.inputBreakablePathIndex.Contains(group))
                {
                    groupcommon = group;
                    VGAimToDestroy = this;
                    VGKeepMe = visualGroupToFusionWith;
                    break;
                }
            }
            // This loop runs even when the first one found a match, so a match here replaces it
            // and the roles of the two outlines swap.
            foreach (SRPGroup group in inputBreakablePathIndex)
            {
                if(visualGroupToFusionWith.outputBreakablePathIndex.Contains(group))
                {
                    groupcommon = group;
                    VGAimToDestroy = visualGroupToFusionWith;
                    VGKeepMe = this;
                    break;
                }
            }
            // merge
            if (groupcommon != null && VGAimToDestroy != null && VGKeepMe != null)
            {
                int IndexStartOutputVGAim=-1, IndexEndOutputVGAim=-1;
                // If several points carry the flag for the shared group, the last one found wins.
                for (int i = 0; i < VGAimToDestroy.path.Length; i++)
                {
                    if (VGAimToDestroy.path[i].StartOutputBreakable && VGAimToDestroy.path[i].LinkGroup == groupcommon)
                    {
                        IndexStartOutputVGAim = i;
                    }
                    if (VGAimToDestroy.path[i].EndOutputBreakable && VGAimToDestroy.path[i].LinkGroup == groupcommon)
                    {
                        IndexEndOutputVGAim = i;
                    }
                }
                List<int> InitialPathIndex = PathSpan(IndexStartOutputVGAim, IndexEndOutputVGAim, VGAimToDestroy.path.Length);
                int IndexStartInputVGKeep = -1, IndexEndInputVGKeep = -1;
                for (int i = 0; i < VGKeepMe.path.Length; i++)
                {
                    if (VGKeepMe.path[i].StartInputBreakable && VGKeepMe.path[i].LinkGroup == groupcommon)
                    {
                        IndexStartInputVGKeep = i;
                    }
                    if (VGKeepMe.path[i].EndInputBreakable && VGKeepMe.path[i].LinkGroup == groupcommon)
                    {
                        IndexEndInputVGKeep = i;
                    }
                }

                List<int> EndPathIndex2 = PathSpan(IndexStartInputVGKeep, IndexEndInputVGKeep, VGKeepMe.path.Length);

                BreakablePointF[] newpath = new BreakablePointF[EndPathIndex2.Count + InitialPathIndex.Count];
                   
                for (int i = 0; i < newpath.Length; i++)
                {
                    newpath[i] = new BreakablePointF(PointF.Empty, false, false, false, false);
                }
                int j = 0;
                // The same BreakablePointF objects are reused, not copied. Their flags and
                // LinkGroup therefore carry into the fused path.
                foreach (int i in InitialPathIndex)
                {
                    newpath[j++] = VGAimToDestroy.path[i];
                }
                foreach (int i in EndPathIndex2)
                {
                    newpath[j++] = VGKeepMe.path[i];
                }
                // liste output input
                VGAimToDestroy.outputBreakablePathIndex.Remove(groupcommon);
                VGAimToDestroy.inputBreakablePathIndex.Remove(groupcommon);
                VGKeepMe.inputBreakablePathIndex.Remove(groupcommon);
                VGKeepMe.outputBreakablePathIndex.Remove(groupcommon);
                // Whichever role this instance played, the other outline's remaining links are
                // appended to this one's lists, because this instance holds the fused path.
                if (VGAimToDestroy == this)
                {
                    foreach (SRPGroup group in VGKeepMe.outputBreakablePathIndex)
                        VGAimToDestroy.outputBreakablePathIndex.Add(group);
                    foreach (SRPGroup group in VGKeepMe.inputBreakablePathIndex)
                        VGAimToDestroy.inputBreakablePathIndex.Add(group);
                }
                else if (VGKeepMe == this)
                {
                    foreach (SRPGroup group in VGAimToDestroy.outputBreakablePathIndex)
                        VGKeepMe.outputBreakablePathIndex.Add(group);
                    foreach (SRPGroup group in VGAimToDestroy.inputBreakablePathIndex)
                        VGKeepMe.inputBreakablePathIndex.Add(group);

                }

                path = newpath;
                return 1;
            }
            else
                return 2;

        }

        /// <summary>
        /// Indices of a path from start to end. The span wraps around the array end only when the
        /// start lies after the end: start 2 and end 4 give 2,3,4; with length 6, start 4 and end 1
        /// give 4,5,0,1.
        /// </summary>
        private static List<int> PathSpan(int start, int end, int length)
        {
            List<int> span = new List<int>();
            if (start < end + 1)
            {
                for (int i = start; i < end + 1; i++)
                {
                    span.Add(i);
                }
            }
            else
            {
                for (int i = start; i < length; i++)
                {
                    span.Add(i);
                }
                for (int i = 0; i < end + 1; i++)
                {
                    span.Add(i);
                }
            }
            return span;
        }
#endregion
    }

}
