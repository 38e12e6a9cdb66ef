/*
 * Applies a one-off performance setup to a car from an upgrade percentage between 0 and 100, then
 * turns itself off. Initialize maps the car ID to a slot from 1 to 4. It interpolates drag, engine
 * power, a gear ratio divider and the extra gravity force from tier 0 of UpgradeManagerConstants,
 * and sets the wheel friction. Last, it asks CarStatus to recalculate the top speed. It needs a
 * VehicleParent whose engine is a GasMotor, plus a Rigidbody, a SimulateGravity and a CarStatus in
 * a child.
 */
using UnityEngine;
using System;

public class UpgradeManager : MonoBehaviour
{
    [Range(0f, 100f)]
    public float upgradePercentage;

    public int ir;
    private Rigidbody rb;

    private VehicleParent vp;
    public Wheel[] frontWheels;
    public Wheel[] rearWheels;
    private SimulateGravity gravity;


    [Range(1, 4)]
    public int carNumber = 1;

    float gearboxDivider = 1f;

    public void Initialize(int carID, float upgradePerc)
    {
        // Maps the ID to a slot from 1 to 4: for example, 6 gives 2 and 8 gives 0, which becomes
        // 4.
        carNumber = carID % 4;
        if (carNumber == 0) carNumber = 4;

        upgradePercentage = upgradePerc;

        float updatePerc01 = upgradePercentage / 100;
        var engineDefaultParamsPerTier = UpgradeManagerConstants.enginePerformanceValues[0];
        var wheelFrictionParamsTier = UpgradeManagerConstants.wheelFrictionValues[0];
        CarParametersInsideTier carParamsInside = UpgradeManagerConstants.carParametersInsideTier[carNumber - 1];

        vp = GetComponent<VehicleParent>();

        rb = GetComponent<Rigidbody>();
        rb.drag = engineDefaultParamsPerTier.drag;

        GasMotor eM = vp.engine as GasMotor;
        // Power goes from 0.65 at 0% to 0.8 at 100%; 50% gives 0.725.
        eM.power = Mathf.Lerp(engineDefaultParamsPerTier.stockPower, engineDefaultParamsPerTier.upgradedPower, updatePerc01);
        GearboxTransmission gbT = eM.transmission;
        // The divider goes from 1 up to 1.2, plus 0.01 for each slot. For example, 50% on slot 2
        // gives 1.1 + 0.02 = 1.12.
        gearboxDivider = Mathf.Lerp(1f, engineDefaultParamsPerTier.maxGearDivider, updatePerc01);

        gearboxDivider += carParamsInside.gearBoxBonus;
        DivideGears(gbT, gearboxDivider);

        gravity = GetComponent<SimulateGravity>();
        // Extra downward force falls from 200 at 0% to 150 at 100%.
        gravity.force = Mathf.Lerp(UpgradeManagerConstants.gravityValueA, UpgradeManagerConstants.gravityValueB, updatePerc01);

        UpgradeWheels(updatePerc01, wheelFrictionParamsTier.maxTireFriction, wheelFrictionParamsTier, carParamsInside);
        // Called after the engine, gears and wheels have been changed.
        GetComponentInChildren<CarStatus>().CalculateMaxSpeed();

        // Disabling the component keeps Initialize as a one-time setup step.
        this.enabled = false;
    }

    /// <summary>
    /// Divides each gear ratio in place, so running it a second time on the same transmission
    /// divides the ratios again. A divider of zero or less only logs an error and leaves the ratios
    /// as they are.
    /// </summary>
    private void DivideGears(GearboxTransmission transmission, float divider)
    {
        if (divider > 0) // No divide por 0, no?
        {
            foreach (var item in transmission.gears)
            {
                item.ratio /= divider;
            }
        }
        else
        {
            Debug.LogError("Gearbox Divider is 0 or negative. Could not divide gears");
        }
    }

    /// <summary>
    /// Sets fixed friction values from the tier table; the percentage and maxFriction arguments are
    /// not read.
    /// </summary>
    private void UpgradeWheels(float percentage01, float maxFriction, WheelFrictionValues wheelValues, CarParametersInsideTier carParameters)
    {
        foreach (var item in frontWheels)
        {
            item.forwardFriction = wheelValues.frontWheelForwardFriction;
            item.sidewaysFriction = wheelValues.frontWheelSidewaysFriction;
        }
        foreach (var item in rearWheels)
        {
            item.forwardFriction = wheelValues.rearWheelForwardFriction;
            item.sidewaysFriction = wheelValues.rearWheelSidewaysFriction;
        }
    }
}

/// <summary>
/// Each table has one tier, read at index 0. carParametersInsideTier is indexed by slot minus 1.
/// </summary>
public static class UpgradeManagerConstants
{
    public const float MAX_GEARS_DIVIDER = 1.2f;

    [Header("Factor base que afecta a los ratio de marchas de todos los coches")]
    public static float gearboxDividerSetter = 1;

    [Header("Valores de Fricción de las Ruedas por Tier")]
    public static WheelFrictionValues[] wheelFrictionValues = new WheelFrictionValues[] { new WheelFrictionValues(5f, 4f, 4.5f, 4f, 1f) };

    [Header("Parametros del motor y la transmision por Tier")]
    public static EnginePerformanceValues[] enginePerformanceValues = new EnginePerformanceValues[] { new EnginePerformanceValues(0.65f, 0.8f, MAX_GEARS_DIVIDER, .015f, 2f) };

    [Header("Parametros del motor y la transmision por Tier")]
    public static CarParametersInsideTier[] carParametersInsideTier = new CarParametersInsideTier[]
	{
		new CarParametersInsideTier(1, 0, .01f), 
		new CarParametersInsideTier(2, 0, .02f), 
		new CarParametersInsideTier(3, 0, .03f), 
		new CarParametersInsideTier(4, 0, .04f)
	};

    [Header("Valor base del RPMBiasCure para todos los coches")]
    public static float rearWheelsRpmBiasCurveStart = 0;

    public static float gravityValueA = 200f;
    public static float gravityValueB = 150f;
}

public class WheelFrictionValues
{
    public float frontWheelForwardFriction;
    public float frontWheelSidewaysFriction;
    public float rearWheelForwardFriction;
    public float rearWheelSidewaysFriction;
    public float maxTireFriction;

    /// <summary>
    /// The argument order is front forward, front sideways, rear forward, rear sideways, then max
    /// friction.
    /// </summary>
    public WheelFrictionValues(float frontForwardF, float frontSideF, float rearForwardF, float rearSideF, float maxTireFriction)
    {
        this.frontWheelForwardFriction = frontForwardF;
        this.frontWheelSidewaysFriction = frontSideF;
        this.rearWheelForwardFriction = rearForwardF;
        this.rearWheelSidewaysFriction = rearSideF;
        this.maxTireFriction = maxTireFriction;
    }
}

public class EnginePerformanceValues
{
    public float stockPower;
    public float upgradedPower;
    public float maxGearDivider;
    public float drag;
    public float brakeForce;

    public EnginePerformanceValues(float engineStockPower, float engineUpgradedPower, float transmisionMaxGearDivider, float dragForce, float brakeForce)
    {
        this.stockPower = engineStockPower;
        this.upgradedPower = engineUpgradedPower;
        this.maxGearDivider = transmisionMaxGearDivider;
        this.drag = dragForce;
        this.brakeForce = brakeForce;
    }
}

public class CarParametersInsideTier
{
    public int carID;
    public float rearWheelsRpmBiasCurveStart;
    public float gearBoxBonus;

    public CarParametersInsideTier(int carID, float RpmBiasStart, float gearBoxBonus)
    {
        this.carID = carID;
        this.rearWheelsRpmBiasCurveStart = RpmBiasStart;
        this.gearBoxBonus = gearBoxBonus;
    }
}
