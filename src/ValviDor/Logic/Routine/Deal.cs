/*
 * Compares two card groups, first and follow, of equal card count and returns a negative, zero or
 * positive int. Each group's cards are read through five shape buckets. The comparison first
 * checks whether either group spans more than one bucket, then compares the single buckets' AShape
 * values, and only when both match and IdenticalByLength holds does it compare card weights.
 */
using System;
using System.Collections.Generic;
using ValviDor.Logic.Otype;

namespace ValviDor.Logic.Routine
{
    public static class Deal
    {
        public static int Compare(Cards first, Cards follow)
        {
            // Null groups or groups with different card counts are rejected before any bucket is
            // read.
            if (first == null || follow == null || first.Card.Count != follow.Card.Count)
            {
                throw new ArgumentException();
            }

            Shape shapeFirst = null;
            bool isMultiShapeFirst = false;

            int shapeIndex;
            // Keeps the first non-empty bucket of indexes 0 to 4 and stops at a second one, so
            // cards in buckets 1 and 3 give shapeFirst = bucket 1 and isMultiShapeFirst = true.
            for (shapeIndex = 0; shapeIndex < 5; shapeIndex++)
            {
                if (first.Shape[shapeIndex].Card.Count > 0)
                {
                    if (shapeFirst == null)
                    {
                        shapeFirst = first.Shape[shapeIndex];
                    }
                    else
                    {
                        isMultiShapeFirst = true;
                        break;
                    }
                }
            }
            if (shapeFirst == null)
            {
                throw new InvalidOperationException();
            }

            Shape shapeFollow = null;
            bool isMultiShapeFollow = false;
            // Same scan for follow, with the same exception when all five buckets are empty.
            for (int j = 0; j < 5; j++)
            {
                if (follow.Shape[j].Card.Count > 0)
                {
                    if (shapeFollow == null)
                    {
                        shapeFollow = follow.Shape[j];
                    }
                    else
                    {
                        isMultiShapeFollow = true;
                        break;
                    }
                }
            }
            if (shapeFollow == null)
            {
                throw new InvalidOperationException();
            }

            // Groups spanning several buckets are settled before AShape is read: both give 0, only
            // first gives -1, only follow gives 1.
            if (isMultiShapeFirst && isMultiShapeFollow)
            {
                return 0;
            }
            else if (isMultiShapeFirst)
            {
                return -1;
            }
            else if (isMultiShapeFollow)
            {
                return 1;
            }
            else if ((shapeFirst.AShape == PatternShape.None && shapeFollow.AShape == PatternShape.None) || (shapeFirst.AShape != PatternShape.None && shapeFollow.AShape != PatternShape.None))
            {
                if (shapeFirst.AShape != shapeFollow.AShape)
                {
                    return 1;
                }
                else if (Patterns.IdenticalByLength(shapeFirst.Patterns, shapeFollow.Patterns))
                {
                    // Sorts copies, so the buckets' own Patterns lists keep their order; pairs at
                    // the same index are compared by the Weight of card 0, and the first unequal
                    // pair decides.
                    List<Pattern> srcByLengthFirst = new List<Pattern>(shapeFirst.Patterns);
                    Patterns.SortByLength(srcByLengthFirst);
                    List<Pattern> srcByLengthFollow = new List<Pattern>(shapeFollow.Patterns);
                    Patterns.SortByLength(srcByLengthFollow);
                    for (int i = 0; i < srcByLengthFirst.Count; i++)
                    {
                        if (srcByLengthFirst[i].Card[0].Weight != srcByLengthFollow[i].Card[0].Weight)
                        {
                            return srcByLengthFirst[i].Card[0].Weight.CompareTo(srcByLengthFollow[i].Card[0].Weight);
                        }
                    }
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else if (shapeFirst.AShape != PatternShape.None && shapeFollow.AShape == PatternShape.None)
            {
                if (Patterns.IdenticalByLength(shapeFirst.Patterns, shapeFollow.Patterns))
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 1;
            }
        }
    }
}
