/*
 * Supplies a PlayerCard whose upgrade levels and shoot points are plain fields set in the
 * inspector rather than loaded. Each getter returns its field unchanged, so any level combination
 * can be tried. Only decreaseShoots changes state, by spending from the shared shootPoints pool.
 */
using UnityEngine;

public class PlayerCardMock : PlayerCard
{
    /// <summary>
    /// In PowerUpsForces, ship level both raises ship speed and adds units to each cannon hit and
    /// to ship launches.
    /// </summary>
    public int shipLevel = 3;

    public int shipUpgradeLevel = 4;

    public int atackCostLevel = 4;

    public int unitRecreationTimeLevel = 4;

    public int unitIncreaselevel = 4;

    public int maxPlanetLevel = 4;

    /// <summary>
    /// Cannon power level: a shot costs 1 + level shoot points, and Defenders count it as two
    /// higher, capped at 4.
    /// </summary>
    public int canonPowerLevel = 4;

    public int canonDistanceLevel = 4;

    public int canonReloadLevel = 4;

    /// <summary>
    /// When false, PowerUpsForces.atackAllowed blocks every Planet owned by this card from
    /// shooting.
    /// </summary>
    public bool planetsCanShoot = true;

    /// <summary>
    /// Shared ammunition for all non-defender cannons of this card's fraction.
    /// </summary>
    public int shootPoints = 10000;

    public int bigCanonLevel = 4;

    public int disiseProtectionLevel = 4;

    public int disiseTimeLevel = 4;

    public int getShipLevel()
    {
        return shipLevel;
    }

    public int getShipUpgradeLevel()
    {
        return shipUpgradeLevel;
    }

    public int getAtackCostLevel()
    {
        return atackCostLevel;
    }

    public int getUnitRecreationTimeLevel()
    {
        return unitRecreationTimeLevel;
    }

    public int getUnitsIncreaseLevel()
    {
        return unitIncreaselevel;
    }

    public int getPlayerMaxPlanetUnitsLevel()
    {
        return maxPlanetLevel;
    }

    public int getCanonPowerLevel()
    {
        return canonPowerLevel;
    }

    public int getCanonDistanceLevel()
    {
        return canonDistanceLevel;
    }

    public int getCanonReloadLevel()
    {
        return canonReloadLevel;
    }

    public bool canPlanetsCanShoot()
    {
        return planetsCanShoot;
    }

    /// <summary>
    /// Refuses when more points are required than held; on success the required amount is taken
    /// from shootPoints.
    /// </summary>
    public bool decreaseShoots(int required)
    {
        if(required > shootPoints) {
            return false;
        }
        shootPoints -= required;
        return true;
    }

    public int getBigCanonLevel()
    {
        return bigCanonLevel;
    }

    public int getDisiseProtectionLevel()
    {
        return disiseProtectionLevel;
    }

    public int getDisiseTimeLevel()
    {
        return disiseTimeLevel;
    }
}
