namespace AlreTra.Models.Support
{
    /// <summary>
    /// Straight line y = a*x + b through two points; the stored points do not recompute the
    /// coefficients if changed later.
    /// </summary>
    public class LineEquation2D
    {
        public double CoefficientA { get; set; }
        public double CoefficientB { get; set; }
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }

        public LineEquation2D(double x1, double y1, double x2, double y2)
        {
            X1 = x1;
            Y1 = y1;
            X2 = x2;
            Y2 = y2;

            // 2Point : Find a and b values
            // Point Slope: y - y1 = ((y2-y1)/(x2-x1))(x - x1)
            //              y = ((y2-y1)/(x2-x1))(x) - ((y2-y1)/(x2-x1))(x1) + y1
            //              y = a*x+b
            //              a = (y2-y1)/(x2-x1)
            //              b = (-x1)*a + y1
            CoefficientA = (y2 - y1) / (x2 - x1);
            CoefficientB = (-x1) * CoefficientA + y1;
        }

        public double GetValueOfLineFunction(double argument)
        {
            return CoefficientA * argument + CoefficientB;
        }

        /// <summary>
        /// Inverse lookup: returns x on the line through the two points at the given y; for
        /// (0,0),(10,20) and y = 5 this gives 2.5. Equal y values divide by zero.
        /// </summary>
        public static double CalculateValueFromLineEquation(double point1X, double point1Y, double point2X, double point2Y, double workPointY)
        {
            // found x variable
            return ((point2X - point1X) * (workPointY - point1Y)) / (point2Y - point1Y) + point1X;
        }
    }

}
