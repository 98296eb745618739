using System;

namespace ValviDor.Rules.Common
{
    public sealed class NewCard
    {
        public const byte GAME_SHAPE_NO_TRUMP = 0;
        public const byte UPCARD_SHAPE_JOKER = 0;
        public byte APoint;
        public AShape AShape;
        private byte sameWeightSequenceIncrement;
        public byte ApperalPoint { get; private set; }

        public byte ApperalShape { get; private set; }

        public byte ApperalKind { get; private set; }

        public int Index;

        public NewCard(byte apperalShape, byte apperalPoint, int index, AShape trumpShp, byte trumpPt)
        {
            Index = index;
            if (((byte)trumpShp) < 0 || ((byte)trumpShp) > (byte)AShape.DIAMOND)
            {
                throw new System.ArgumentOutOfRangeException("Trump shape out of range");
            }
            if (trumpPt < 1 || trumpPt > 13)
            {
                throw new System.ArgumentOutOfRangeException("Trump point out of range");
            }
            ApperalShape = apperalShape;
            ApperalPoint = apperalPoint;
            // Jokers, every trump-shape card and every trump-point card share the NO_TRUMP group,
            // so within it only APoint orders them.
            if (ApperalShape == UPCARD_SHAPE_JOKER || (ApperalShape == (byte)trumpShp) || ApperalPoint == trumpPt)
            {
                AShape = AShape.NO_TRUMP;
            }
            else
            {
                AShape = (AShape)ApperalShape;
            }
            if (ApperalPoint == (byte)AFullPoint.BIG_JOKER || ApperalPoint == (byte)AFullPoint.SMALL_JOKER)
            {
                APoint = (byte)(Convert.ToByte(AFullPoint.BIG_JOKER) + (ApperalPoint - Convert.ToByte(AFullPoint.SMALL_JOKER)));
            }
            else if (ApperalPoint == trumpPt)//trump card
            {
                if (ApperalShape != (byte)trumpShp)//non-trump shape's trump point card
                {
                    // In no-trump every trump-point card weighs 14. With a trump shape only that
                    // shape's one does, and the others weigh 13.
                    if (trumpShp == AShape.NO_TRUMP)
                    {
                        APoint = 14;
                    }
                    else
                    {
                        APoint = 13;
                    }
                }
                else
                {
                    APoint = 14;
                }
            }
            else
            {
                // Ranks 2 to K become 0 to 11 and the ace becomes 12.
                APoint = (ApperalPoint != (byte)AFullPoint.A) ? (byte)(ApperalPoint - 2) : (byte)12;
                // inc is the trump rank's own slot, and ranks above it move down one to close the
                // gap. With trump 5, inc is 3: a 7 goes from 5 to 4, a 3 stays at 1 and an ace
                // goes from 12 to 11.
                byte inc = (byte)((trumpPt != (byte)AFullPoint.A) ? (trumpPt - 2) : 12);
                if (APoint < inc)//set the weight of trump point higher than the point next to trump
                {
                    APoint++;
                }
                APoint--;
            }
            if (ApperalPoint == trumpPt && ApperalShape != (byte)trumpShp)//cards at this condition can form sequence!
            {
                // Off-shape trump-point cards all share one APoint, so this offset is what orders
                // them in Sequence. DIAMOND gets 1.
                sameWeightSequenceIncrement = (byte)(Convert.ToByte(AShape.DIAMOND) - ApperalShape + 1);
            }
            else
            {
                sameWeightSequenceIncrement = 0;
            }
            ApperalKind = CalculateKind(trumpShp, AShape);
        }

        public int Sequence
        {
            get
            {
                // The shape increment sits in the ones digit and must stay under 10 so that
                // Sequence keeps Weight order.
                return Weight * 10 + sameWeightSequenceIncrement;
            }
        }

        public byte Weight
        {
            get
            {
                return CalculateWeight(ApperalKind, APoint);
            }
        }

        public static byte CalculateWeight(byte kind, byte apoint)
        {
            // Each kind spans 20 units, so APoint must stay under 20 or the bands overlap.
            return (byte)((Convert.ToByte(AShape.DIAMOND) - kind) * 20 + apoint);
        }

        /// <summary>
        /// Whether exists another card identical to this card
        /// </summary>
        public bool IdenticalTo(NewCard c)
        {
            // Compares play order, so two copies of one card match.
            return this.Sequence == c.Sequence;
        }
        /// <summary>
        /// Whether exists another card identical to this card
        /// </summary>
        public bool IdenticalTo(Interfaces.IUpCard uc)
        {
            return this.ApperalShape == uc.m_Shape && this.ApperalPoint == uc.m_Number;
        }
        public bool IdenticalTo(int ic)
        {
            // Shape is in bits 4 to 7 and point in bits 0 to 3, so 0x2D is shape 2, point 13.
            return this.ApperalShape == ((ic >> 4) & 0x0f) && this.ApperalPoint == (ic & 0x0f);
        }

        private static string PointToString(byte apperalPoint)
        {
            if (apperalPoint >= 2 && apperalPoint <= 9)
            {
                return apperalPoint.ToString();
            }
            switch (apperalPoint)
            {
                case (byte)AFullPoint.A:
                    return "A";
                case (byte)AFullPoint.TEN:
                    return "T";
                case (byte)AFullPoint.JACK:
                    return "J";
                case (byte)AFullPoint.QUEEN:
                    return "Q";
                case (byte)AFullPoint.KING:
                    return "K";
                case (byte)AFullPoint.SMALL_JOKER:
                    return "rr";
                case (byte)AFullPoint.BIG_JOKER:
                    return "RR";
                default:
                    throw new System.ArgumentOutOfRangeException(Exception.ExceptionText.ARGUMENT_POINT_OUT_OF_RANGE, "apperalPoint");
            }
        }

        private static string ShapeToString(byte apperalShape)
        {
            switch (apperalShape)
            {
                case (byte)AShape.NO_TRUMP:
                    return string.Empty;
                case (byte)AShape.SPADE:
                    return "S";
                case (byte)AShape.HEART:
                    return "H";
                case (byte)AShape.CLUB:
                    return "C";
                case (byte)AShape.DIAMOND:
                    return "D";
                default:
                    throw new System.ArgumentOutOfRangeException(Exception.ExceptionText.ARGUMENT_SHAPE_OUT_OF_RANGE, "apperalShape");
            }
        }

        public override string ToString()
        {
            return ShapeToString(ApperalShape) + PointToString(ApperalPoint);
        }

        /// <summary>
        /// Maps a shape to its kind; a lower kind gives a higher weight band. A trump shape from
        /// HEART to DIAMOND takes kind 1, the shapes after it take the next kinds, and the shapes
        /// before it wrap round after those. The NO_TRUMP slot of the trump group and any slot
        /// below SPADE keep their own index.
        /// </summary>
        private byte CalculateKind(AShape trumpShp, AShape ashape)
        {
            //cyclic permutation
            int[,] cids = new int[Convert.ToByte(AShape.DIAMOND) + 1, 1];
            //No trump
            int j;
            for (j = 0; j < cids.Length; j++)
            {
                cids[j, 0] = j;
            }
            int idts = Convert.ToInt32(trumpShp);
            // A SPADE or no-trump game leaves the identity order unchanged.
            if (idts >= Convert.ToInt32(AShape.HEART) && idts <= Convert.ToInt32(AShape.DIAMOND))
            {
                cids[idts, 0] = 1;
                int i = idts + 1;
                int k = 2;
                while (i <= Convert.ToInt32(AShape.DIAMOND))
                {
                    cids[i, 0] = k;
                    i++; k++;
                }
                i = idts - 1; k = Convert.ToInt32(AShape.DIAMOND);
                while (i >= Convert.ToInt32(AShape.SPADE))
                {
                    cids[i, 0] = k;
                    i--; k--;
                }
            }
            return (byte)cids[(int)ashape, 0];
        }
    }
}
