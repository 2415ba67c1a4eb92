/*
 * Projects a member's discount-dollar balance after more points accrue, and caps the discount
 * first offered against an order total.
 */
using System;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Models.PaymentMethods;

namespace SolbeLio.CoreModule.Extensions
{
    public static class SolbeLioMemberDiscountDollarsExtensions
    {
        public static FutureDiscountDollarsModel CalculateFutureDiscountDollarValues(
            this SolbeLioMemberDiscountDollars memberDiscountDollars,
            decimal pointsToBeAccrued)
        {
            var remainingPoints = 0m;
            var discountDollars = 0m;

            var accrualInfo = memberDiscountDollars.AccrualInfo;
            var discountDollarsBalance = memberDiscountDollars.Balance;

            var totalPointsForRedemption = accrualInfo.Points + pointsToBeAccrued;
            // Counts whole redemptions from stored plus new points: with 30 stored, 50 new and 25
            // required, 80 / 25 = 3.2 floors to 3; a zero RequiredPoints throws
            // DivideByZeroException.
            var associatedDiscountDollars = (int)Math.Floor(totalPointsForRedemption / accrualInfo.RequiredPoints);

            // If at least 1, it becomes the earned discount dollars.
            if (associatedDiscountDollars >= 1)
            {
                // Continuing the example, 80 - 75 leaves 5 points, and with a balance of 10 and 5
                // dollars per redemption the projected total is 10 + 15 = 25.
                remainingPoints = totalPointsForRedemption - (accrualInfo.RequiredPoints * associatedDiscountDollars);
                discountDollars = discountDollarsBalance +
                                  (accrualInfo.DollarsToBeEarned * associatedDiscountDollars);
            }
            else
            {
                // Below one redemption, all points carry over and the balance stays as is.
                remainingPoints = totalPointsForRedemption;
                discountDollars = discountDollarsBalance;
            }

            return new FutureDiscountDollarsModel(remainingPoints, discountDollars);
        }

        public static decimal CalculateDiscountDollarsInitialValue(
            this SolbeLioMemberDiscountDollars memberDiscountDollars,
            decimal totalToPay)
        {
            // Offers no more than is owed: a balance of 25 against a total of 18 gives 18.
            return Math.Min(memberDiscountDollars.Balance, totalToPay);
        }
    }
}
