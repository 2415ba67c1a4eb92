/*
 * Static unit conversions for temperature, distance, mass, angle, angular rate, pressure and feet,
 * each a single multiply, divide or offset by a named constant. Angular-rate conversions go
 * through hertz as a common unit. The coordinate distance methods compute kilometres with the
 * haversine formula and derive miles from that.
 */
using System;

namespace NORRATEC.Extensions
{
    public static class NorratecUnitConverters
    {
        private const double TwoPi = 2.0d * Math.PI;
        private const double TotalDegrees = 360d;
        private const double AtmospherePascals = 101_325d;
        private const double DegreesToRadiansFactor = Math.PI / 180d;
        private const double MilesToKilometersFactor = 1.609344d;
        private const double MilesToMetersFactor = 1609.344d;
        private const double KilometersToMilesFactor = 0.621371192237334d;
        private const double CelsiusToKelvinFactor = 273.15d;
        private const double PoundsToKgFactor = 0.45359237d;
        private const double PoundsToStonesFactor = 0.07142857d;
        private const double StonesToPoundsFactor = 14d;
        private const double KgToPoundsFactor = 2.204623d;
        private const double MeanEarthRadiusInKilometersFactor = 6371;
        private const double InternationalFootDefinitionFactor = 0.3048;
        /// <summary>
        /// The US survey foot is 1200/3937 metres, slightly longer than the international foot of
        /// 0.3048.
        /// </summary>
        private const double UsSurveyFootDefinition = 0.3048006096012192;

        /// <summary>
        /// Example: 212 °F minus 32 is 180, and 180 divided by 1.8 gives 100 °C;
        /// CelsiusToFahrenheit reverses the same steps.
        /// </summary>
        public static double FahrenheitToCelsius(double fahrenheit) => (fahrenheit - 32) / 1.8;
        public static double CelsiusToFahrenheit(double celsius) => celsius * 1.8 + 32;
        public static double CelsiusToKelvin(double celsius) => celsius + CelsiusToKelvinFactor;
        public static double KelvinToCelsius(double kelvin) => kelvin - CelsiusToKelvinFactor;
        public static double MilesToMeters(double miles) => miles * MilesToMetersFactor;
        public static double MilesToKilometers(double miles) => miles * MilesToKilometersFactor;
        public static double KilometersToMiles(double kilometers) => kilometers * KilometersToMilesFactor;

        public static double DegreesToRadians(double degrees) => degrees * DegreesToRadiansFactor;
        /// <summary>
        /// Divides by the same factor that DegreesToRadians multiplies by, so the two are inverses
        /// up to floating-point rounding.
        /// </summary>
        public static double RadiansToDegrees(double radians) => radians / DegreesToRadiansFactor;
        public static double PoundsToKilograms(double pounds) => pounds * PoundsToKgFactor;
        public static double PoundsToStones(double pounds) => pounds * PoundsToStonesFactor;
        public static double StonesToPounds(double stones) => stones * StonesToPoundsFactor;
        public static double KilogramsToPounds(double kilograms) => kilograms * KgToPoundsFactor;
        /// <summary>
        /// Converts via hertz: 360 °/s becomes 1 Hz, then 1 Hz becomes 2π rad/s, so the result
        /// equals degrees times π/180.
        /// </summary>
        public static double DegreesPerSecondToRadiansPerSecond(double degrees) => HertzToRadiansPerSecond(DegreesPerSecondToHertz(degrees));
        public static double RadiansPerSecondToDegreesPerSecond(double radians) => HertzToDegreesPerSecond(RadiansPerSecondToHertz(radians));
        public static double DegreesPerSecondToHertz(double degrees) => degrees / TotalDegrees;
        public static double RadiansPerSecondToHertz(double radians) => radians / TwoPi;
        public static double HertzToDegreesPerSecond(double hertz) => hertz * TotalDegrees;
        public static double HertzToRadiansPerSecond(double hertz) => hertz * TwoPi;
        public static double KilopascalsToHectopascals(double kpa) => kpa * 10;
        public static double HectopascalsToKilopascals(double hpa) => hpa / 10;
        public static double KilopascalsToPascals(double kpa) => kpa * 1_000;
        public static double HectopascalsToPascals(double hpa) => hpa * 100;
        public static double AtmospheresToPascals(double atm) => atm * AtmospherePascals;
        public static double PascalsToAtmospheres(double pascals) => pascals / AtmospherePascals;

        public static double CoordinatesToMiles(double lat1, double lon1, double lat2, double lon2) =>
            KilometersToMiles(CoordinatesToKilometers(lat1, lon1, lat2, lon2));

        public static double CoordinatesToKilometers(double lat1, double lon1, double lat2, double lon2)
        {
            // Exactly equal coordinates short-circuit to zero without any trigonometry; nearly
            // equal ones still go through the formula.
            if (lat1 == lat2 && lon1 == lon2)
            {
                return 0.0;
            }
            else
            {
                // Differences are taken in degrees before conversion, which gives the same result
                // as converting each coordinate first.
                double dLat = DegreesToRadians(lat2 - lat1);
                double dLon = DegreesToRadians(lon2 - lon1);

                // The latitudes are also needed in radians on their own, for the cosine terms
                // below; the parameters are overwritten in place.
                lat1 = DegreesToRadians(lat1);
                lat2 = DegreesToRadians(lat2);

                // Haversine term: a is the squared half-chord length between the points on a unit
                // sphere, ranging from 0 to 1.
                double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                           Math.Sin(dLon / 2) * Math.Sin(dLon / 2) * Math.Cos(lat1) * Math.Cos(lat2);
                // c is the central angle in radians; for two points one degree of latitude apart
                // on the same meridian, c ≈ 0.017453 and the result is about 111.19 km.
                double c = 2 * Math.Asin(Math.Sqrt(a));

                return MeanEarthRadiusInKilometersFactor * c;
            }
        }

        public static double MetersToInternationalFeet(double meters) => meters / InternationalFootDefinitionFactor;
        public static double InternationalFeetToMeters(double internationalFeet) => internationalFeet * InternationalFootDefinitionFactor;
        public static double MetersToUSSurveyFeet(double meters) => meters / UsSurveyFootDefinition;
        public static double USSurveyFeetToMeters(double usFeet) => usFeet * UsSurveyFootDefinition;
    }
}
