/*
 * Turns a Leech into a supplier that periodically hands units to a friendly cannonable. Every
 * refreshInterval seconds it sets a reserve from the AI's attack-power estimate. When it holds
 * more than the reserve plus one transfer, it gives unitsTransferSize units to the chosen ally. A
 * bullet object visualizes each transfer. Candidates come from the keys of
 * shootCtrl.cannonableToShootTask.
 */
using System.Collections;
using UnityEngine;

public class PowerSource : Leech
{

    /// <summary>
    /// Time at which the next reserve update and transfer may run.
    /// </summary>
    float nextRefresh = 0;

    /// <summary>
    /// Units held back and never given away; recomputed on each refresh.
    /// </summary>
    public int keepUnits = 5;

    public int unitsTransferSize = 5;

    public GameObject energyShoot;

    /// <summary>
    /// When set, Defender2 targets outrank Defender targets, which outrank everything else.
    /// </summary>
    public bool prefferDefenders = false;

    public override void Update()
    {
        base.Update();

        if (Time.time > nextRefresh)
        {
            nextRefresh = Time.time + refreshInterval;
            var atackDiff = btlCtx.aiLogic.calculateAtackPower(gameObject);
            // The reserve is at least 5. For example, an attack difference of 12 gives a reserve
            // of 17, so a transfer of 5 happens only at 22 or more units.
            if (atackDiff < 5)
            {
                keepUnits = 5;
            }
            else
            {
                keepUnits = atackDiff + 5;
            }
            // In leach mode the reserve never drops below 36.
            if (isLeach && keepUnits < 36)
            {
                keepUnits = 36;
            }
            shootPowerToSomebody();
        }
    }

    private void shootPowerToSomebody()
    {
        var hash = shootCtrl.cannonableToShootTask;
        if (units < keepUnits + unitsTransferSize)
        {
            return;
        }
        Cannonable cannonableTo = null;
        // Starts at 1000, so without the defender preference an ally holding 1000 or more units is
        // never picked.
        var minUnitsInCannonableTo = 1000;
        foreach (DictionaryEntry entry in hash)
        {
            Cannonable cannonable = (Cannonable)entry.Key;

            if (cannonable.getFraction() != fraction)
            {
                continue;
            }
            // Other PowerSources are skipped, so sources never feed each other.
            if (cannonable is PowerSource)
            {
                continue;
            }
            if (prefferDefenders)
            {
                // Checks the better rank first: a higher-ranked candidate replaces the current
                // pick, and a lower-ranked one is skipped. Only candidates of equal rank fall
                // through to the fewest-units comparison.
                if ((cannonable is Defender) && !(cannonableTo is Defender) && !(cannonableTo is Defender2))
                {
                    cannonableTo = cannonable;
                    minUnitsInCannonableTo = cannonable.getUnits();
                    continue;
                }
                else if ((cannonable is Defender2) && !(cannonableTo is Defender2))
                {
                    cannonableTo = cannonable;
                    minUnitsInCannonableTo = cannonable.getUnits();
                    continue;
                }
                else if ((cannonableTo is Defender2 && !(cannonable is Defender2)) || (cannonableTo is Defender && !(cannonable is Defender)))
                {
                    continue;
                }
            }

            if (cannonable.getUnits() < minUnitsInCannonableTo)
            {
                cannonableTo = cannonable;
                minUnitsInCannonableTo = cannonable.getUnits();
            }
        }
        if (cannonableTo == null)
        {
            return;
        }
        // The units move from this source to the chosen ally; the spawned bullet only shows the
        // transfer.
        cannonableTo.changeUnits(unitsTransferSize);
        changeUnits(-unitsTransferSize);
        refreshUnits();
        var go = Instantiate(energyShoot) as GameObject;
        go.transform.position = transform.position;
        var bullet = (Bullet)go.GetComponent(typeof(Bullet));
        bullet.target = cannonableTo.getGameObject();
        bullet.finishAtTarget = true;

    }

}
