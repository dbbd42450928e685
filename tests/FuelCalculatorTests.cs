/*
 * Checks the fuel cost model through its constructor, whose arguments go as units, efficiency,
 * price per fuel unit, distance, number of trips and number of decimals, as the read-back in the
 * validation test shows. The tests pin the cost in both efficiency units, the refusal of
 * non-positive inputs, rounding and the PropertyChanged names.
 */
namespace Tests
{
    using System;
    using System.Collections.Generic;
    using Fuel_Calculator;
    using Xunit;

    /// <summary>
    /// The fuel cost model.
    /// </summary>
    public class FuelCalculatorTests
    {
        [Fact]
        public void CostFollowsTheEfficiencyUnits()
        {
            // 40 / 25.5 × 3.65 = 5.7255, which rounds to 5.73 at two decimals.
            Assert.Equal(5.73f, new FuelCalculator(FuelCalculator.Units.DistancePerFuelUnit, 25.5f, 3.65f, 40f, 1, 2).TotalFuelCost);
            // Per 100 distance units: 8 × 40 / 100 = 3.2 fuel units, and 3.2 × 3.65 = 11.68.
            Assert.Equal(11.68f, new FuelCalculator(FuelCalculator.Units.FuelUnitPer100DistanceUnits, 8f, 3.65f, 40f, 1, 2).TotalFuelCost);
        }

        [Fact]
        public void InputsMustBePositiveAndABadOneKeepsTheOldValue()
        {
            FuelCalculator calculator = new FuelCalculator(FuelCalculator.Units.DistancePerFuelUnit, 25.5f, 3.65f, 40f, 1, 2);
            Assert.Throws<ArgumentException>(() => calculator.FuelEfficiency = 0);
            Assert.Throws<ArgumentException>(() => calculator.PricePerFuelUnit = -1);
            Assert.Throws<ArgumentException>(() => calculator.Distance = 0);
            Assert.Throws<ArgumentException>(() => calculator.NumTrips = 0);
            Assert.Throws<ArgumentException>(() => calculator.TotalFuelCost = -1);
            Assert.Throws<ArgumentException>(() => calculator.NumDecimals = -1);
            // After every refused set, all six values, including the derived cost, still match the
            // constructor's.
            Assert.Equal(new object[] { 25.5f, 3.65f, 40f, 1, 5.73f, 2 }, new object[] { calculator.FuelEfficiency, calculator.PricePerFuelUnit, calculator.Distance, calculator.NumTrips, calculator.TotalFuelCost, calculator.NumDecimals });
        }

        [Fact]
        public void ValuesAreRoundedToNumDecimals()
        {
            FuelCalculator calculator = new FuelCalculator(FuelCalculator.Units.DistancePerFuelUnit, 25.46f, 3.65f, 40f, 1, 1);
            // At one decimal, the 25.46 efficiency is stored as 25.5 and the cost comes out 5.7.
            Assert.Equal(25.5f, calculator.FuelEfficiency);
            Assert.Equal(5.7f, calculator.TotalFuelCost);
        }

        [Fact]
        public void PropertyChangedNamesThePropertySet()
        {
            FuelCalculator calculator = new FuelCalculator(FuelCalculator.Units.DistancePerFuelUnit, 25.5f, 3.65f, 40f, 1, 2);
            List<string> names = new List<string>();
            calculator.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            calculator.Distance = 80;
            calculator.EfficiencyUnits = FuelCalculator.Units.FuelUnitPer100DistanceUnits;
            // A units change raises only TotalFuelCost and never a name of its own.
            Assert.Equal(new[] { "Distance", "TotalFuelCost", "TotalFuelCost" }, names);
        }
    }
}
