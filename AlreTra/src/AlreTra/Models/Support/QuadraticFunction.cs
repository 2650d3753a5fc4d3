/*
 * Fits y = a·x² through the origin and one given point. The constructor stores the point and
 * immediately computes a = y / x², which is exposed read-only along with the point. Example: the
 * point (2, 8) gives a = 2. An argument of 0 makes a infinite or NaN under double division.
 */
using System;

namespace AlreTra.Models.Support
{
    class QuadraticFunction
    {
        readonly double argumentQuadraticFunction;
        double valueQuadraticFunction;
        double coefficientQuadraticFunction;
        public QuadraticFunction(double argumentQuadraticFunction, double valueQuadraticFunction)
        {
            this.argumentQuadraticFunction = argumentQuadraticFunction;
            this.valueQuadraticFunction = valueQuadraticFunction;
            CalculateCoefficientQuadraticFunction();
        }

        public double ArgumentQuadraticFunction => argumentQuadraticFunction;
        public double ValueQuadraticFunction => valueQuadraticFunction;
        public double CoefficientQuadraticFunction => coefficientQuadraticFunction;

        private void CalculateCoefficientQuadraticFunction()
        {
            coefficientQuadraticFunction = valueQuadraticFunction / Math.Pow(argumentQuadraticFunction, 2);
        }

    }
}
