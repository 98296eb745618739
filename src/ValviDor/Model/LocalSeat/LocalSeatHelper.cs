/*
 * Extension helpers for local seats numbered 0 to 3, where seat 1 is the local player and seats 1
 * and 3 are on one side.
 */
namespace ValviDor.Model.LocalSeat
{
    public static class LocalSeatHelper
    {
        public static bool IsMe(this int localSeat)
        {
            return localSeat == 1;
        }

        public static bool IsOurSide(this int localSeat)
        {
            return localSeat == 1 || localSeat == 3;
        }

        public static int NextSeat(this int localSeat)
        {
            return localSeat.NextSeat(1);
        }

        public static int NextSeat(this int lcoalSeat, int offset)
        {
            // Adding 4 keeps the operand non-negative for modulo, so seat 0 with offset 1 gives 3.
            return (lcoalSeat + 4 - offset) % 4;
        }
    }
}
