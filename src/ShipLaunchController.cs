/*
 * Turns launch orders between objects into ships or big-cannon shots and relays their events to
 * the AI logic and power-ups objects. launchShip first checks that power-ups allow the attack and
 * that the planet can pay, then takes the units. It then either fires a cannon shot or spawns a
 * ship set up with fraction, speed, kamikaze and infection flags. Later callbacks for arrival,
 * explosion, unit changes and completed shots are forwarded to aiLogic and powerUps. When an
 * infected ship arrives, it starts or extends a disease ring on the planet. setMessages,
 * setPowerUps and setAiLogic must be called before any launch.
 */
using UnityEngine;

public class ShipLaunchController : MonoBehaviour, BigCannonShoot.BigCannonListener, DisRing.DisiseListener
{
    public GameObject bigShootPrefab;

    public Color[] fractionsColor = new Color[3];

    public GameObject disRingPrefab;

    public Material[] fractionsMaterial;

    public int[] fractionLevel1To10;

    private AiLogic aiLogic;

    private Messages messages;

    private BattleSounds sounds;

    private PowerUpsForces powerUps;

    private void Awake()
    {
        sounds = (BattleSounds) FindObjectOfType(typeof (BattleSounds));
    }

    public void setMessages(Messages messages)
    {
        this.messages = messages;
    }

    public void setPowerUps(PowerUpsForces pow)
    {
        powerUps = pow;
    }

    public void Start()
    {
        
    }

    public void setAiLogic(AiLogic ai)
    {
        aiLogic = ai;
    }

    public void Update()
    {
        
    }

    public GameObject chooseShipPrefab(Planet planet, int units)
    {
        return null;
    }

    public void bigCannonShootToTheShip(BigCannon bigCannon, folowObject targetShip)
    {
        // A cannon never fires at a ship of its own fraction.
        if (bigCannon.fraction == targetShip.fraction)
        {
            return;
        }
        // The shot is paid from the cannon's own units; if they can't cover the cost, nothing
        // happens.
        var shootCost = powerUps.getBigCannonShipShootCost(bigCannon.fraction);
        if (bigCannon.units < shootCost)
        {
            return;
        }
        bigCannon.units = bigCannon.units - shootCost;
        var shootGo = (GameObject) Instantiate(bigShootPrefab);
        shootGo.transform.position = bigCannon.transform.position;
        var shoot = (BigCannonShoot) shootGo.GetComponent(typeof (BigCannonShoot));
        shoot.target = targetShip.gameObject;
        // A shot at a ship always carries 100 units, whatever cost was paid.
        shoot.shootUnits = 100;
        shoot.registerListener(this);
        targetShip.afterBigCannonShoot = true;
        sounds.bigCannonShoot();
    }

    public void launchShip(GameObject source, GameObject target)
    {
        if (source == null || target == null)
        {
            return;
        }
        var sourcePlanet = (Planet) source.GetComponent(typeof (Planet));
        var targetCanonable = (Cannonable) target.GetComponent(typeof (Cannonable));
        // Power-ups have the first say; a refused attack leaves the planet's units untouched.
        if (!powerUps.allowForAtack(sourcePlanet, target))
        {
            return;
        }
        var atackCost = powerUps.getAtackCost(sourcePlanet, target);
        if (atackCost > sourcePlanet.units)
        {
            // Only the player's own planet gets a message when it can't pay; other fractions fail
            // silently.
            if (sourcePlanet.fraction == Fraction.OWN)
            {
                messages.addMessage("Need more units to pay for atack", false);
            }
            return;
        }
        var units = sourcePlanet.takeShipUnits(atackCost);
        // Extra units from power-ups are added after paying, so a launch can carry more units than
        // were taken from the planet.
        units += powerUps.getShipLaunchExtraUnitsQuantity(sourcePlanet.fraction);
        var fraction = sourcePlanet.fraction;
        if (units == 0)
        {
            return;
        }
        var bigCanon = (BigCannon) source.GetComponent(typeof (BigCannon));
        // A source with a big cannon fires a shot instead of sending a ship, unless the target has
        // the cannon's fraction; power-ups scale the shot's units from the launched units.
        if (bigCanon != null && bigCanon.fraction != targetCanonable.getFraction())
        {
            var shootGo = (GameObject) Instantiate(bigShootPrefab);
            shootGo.transform.position = source.transform.position;
            var shoot = (BigCannonShoot) shootGo.GetComponent(typeof (BigCannonShoot));
            shoot.target = target;
            shoot.shootUnits = powerUps.getBigCannonUnits(bigCanon.fraction, units);
            shoot.registerListener(this);
            sounds.bigCannonShoot();
        }
        else
        {
            var shipToLaunch = chooseShipPrefab(sourcePlanet, units);
            // The prefab that gets instantiated is the one power-ups return, given the value from
            // chooseShipPrefab above.
            shipToLaunch = powerUps.chooseShipPrefab(sourcePlanet, target, shipToLaunch);
            var ship = (GameObject) Instantiate(shipToLaunch);
            ship.transform.position = source.transform.position;
            var shipScript = (folowObject) ship.GetComponent(typeof (folowObject));
            shipScript.folowTarget = target;
            // Power-ups may change the prefab's max speed, and the final value is also passed to
            // the AI through shipLaunched.
            shipScript.maxSpeed = powerUps.getShipMaxSpeed(sourcePlanet, target, ship, shipScript.maxSpeed);
            var shipMaxSpeed = shipScript.maxSpeed;
            shipScript.unitsNumber = units;
            shipScript.setFraction(fraction);
            shipScript.refreshFractionColor();
            shipScript.shipLaunchController = this;
            if (sourcePlanet is Kamikazze)
            {
                shipScript.kamikazze = true;
            }
            // Ships launched from an object with a Dis component get their own ring and are marked
            // infected, which shipComes later uses to spread disease at the target.
            var sourceIsDis = (Dis) source.GetComponent(typeof (Dis));
            if (sourceIsDis != null)
            {
                var disRing = (GameObject) Instantiate(disRingPrefab);
                var disRingScript = (DisRing) disRing.GetComponent(typeof (DisRing));
                disRingScript.initializeForParent(ship);
                shipScript.infected = true;
            }
            // Only ships are reported here; cannon shots from launchShip never reach shipLaunched.
            shipLaunched(source, target, units, shipMaxSpeed, ship);
        }
    }

    public void initializePlanet(GameObject planetGameObject)
    {
        aiLogic.initializePlanet(planetGameObject);
        powerUps.initializePlanet(planetGameObject);
    }

    public void onShootCompleted(BigCannonShoot shoot, GameObject target, int shootUnits)
    {
        Debug.Log("shoot arived");
        var targetCanonable = (Cannonable) target.GetComponent(typeof (Cannonable));
        // The shot's units are subtracted from the target; if the target is a ship, power-ups also
        // destroy it.
        targetCanonable.changeUnits(-shootUnits);
        if (targetCanonable is folowObject)
        {
            powerUps.destroyShip(targetCanonable);
        }
    }

    public void onDisiseFinish(Planet planet)
    {
        powerUps.planetDisiseFinished(planet);
    }

    public void updatePlanetAfterUnitsChanged(GameObject planet)
    {
        aiLogic.updatePlanetAfterUnitsChange(planet);
    }

    public void shipComes(GameObject ship, GameObject planetGameObject, int unitNumber, Fraction fraction)
    {
        aiLogic.shipComes(ship, planetGameObject, unitNumber, fraction);
        powerUps.shipRemoved(ship);
        var shipScript = (folowObject) ship.GetComponent(typeof (folowObject));
        if (shipScript.infected)
        {
            // The first infected arrival creates a ring, marks the planet as infected and starts
            // the disease timer with this controller as listener; later arrivals only reset the
            // existing ring's time.
            if (!powerUps.checkPlanetInfected(planetGameObject))
            {
                //no disTime
                var planet = (Planet) planetGameObject.GetComponent(typeof (Planet));
                //creating disRing
                var disRing = (GameObject) Instantiate(disRingPrefab);
                var disRingScript = (DisRing) disRing.GetComponent(typeof (DisRing));
                disRingScript.initializeForParent(planetGameObject);
                powerUps.setPlanetInfected(planetGameObject);
                var disTime = powerUps.getDisiseTime(planet, fraction);
                disRingScript.initializeDisize(disTime, planet, this);
            }
            else
            {
                var planet = (Planet) planetGameObject.GetComponent(typeof (Planet));
                // The existing ring is looked up among the planet's children, and its time is
                // reset from power-ups.
                var disRing = (DisRing) planet.GetComponentInChildren(typeof (DisRing));
                var disTime = powerUps.getDisiseTime(planet, fraction);
                disRing.updateTime(disTime);
            }
        }
    }

    public void shipUnitsChanged(GameObject ship, int currentUnits)
    {
        aiLogic.shipUnitsChanged(ship, currentUnits);
    }

    public void shipLaunched(GameObject sourcePlanet, GameObject targetPlanet, int unitNumber, float speed, GameObject ship)
    {
        aiLogic.shipLaunched(sourcePlanet, targetPlanet, unitNumber, speed, ship);
        powerUps.shipStarted(ship);
    }

    public void planetUnitsChanged(GameObject planet)
    {
        aiLogic.planetUnitsChanged(planet);
    }

    public void shipExploded(GameObject ship, GameObject target)
    {
        // Power-ups stop tracking the ship before the AI learns that it was destroyed.
        powerUps.shipRemoved(ship);
        aiLogic.shipDestroyed(ship, target);
    }
}
