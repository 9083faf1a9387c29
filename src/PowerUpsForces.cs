/*
 * Holds the battle's rules, driven by one PlayerCard per fraction. Planets, ships and the shooting
 * controller call it for recreation time, unit caps, growth, ship speed and prefab, and for cannon
 * power, reload, range and permission. It also handles kamikaze blasts, infection flags, tutorial
 * hooks and the end-of-level dialog and scene change. setCtx, setShootCtr, setShootExample and
 * setMessages must be called before the methods that use them. Cards are looked up by the
 * fraction's integer value, and slot 1 holds the player's saved card.
 */
using System.Collections;
using UnityEngine;

public class PowerUpsForces : MonoBehaviour, NewDialog.DialogListener
{
    /// <summary>
    /// Speed bounds used by calculateShipSpeed; the range between them is split into eleven level
    /// steps.
    /// </summary>
    public float minimalShipSpeed = 3f;

    public float maximalShipSpeed = 15f;

    public int minimalBigCannonAtack = 20;

    /// <summary>
    /// Seconds of infection per level of difference in getDisiseTime.
    /// </summary>
    public float disiseTime = 10;

    public float minShootDist = 1f;

    /// <summary>
    /// Range added per cannon-distance level on top of minShootDist.
    /// </summary>
    public float shootRangePerLevel = 0.25f;

    private ShootingController shootCtrl;

    private GameObject shootObject;

    private BattleContext ctx;

    private Messages messages;

    private PlayerCardSerializable[] oponentsCard;

    private ShipLaunchController shipLaunchCtrl;

    private BringDialogAtLevelStart levelInfo;
    private NewDialog dialog;
    private Loading loading;

    public bool debugCards = false;
    /// <summary>
    /// Level passed to PlayerCardSerializable.createForLevel for every generated card.
    /// </summary>
    public int opponentPower;

    public string winDescrption;
    public string looseDescription;

    TutorialListener tutorialListener;

    void Awake()
    {
        tutorialListener = (TutorialListener)GetComponent(typeof(TutorialListener));
        sounds = (BattleSounds)FindObjectOfType(typeof(BattleSounds));
        shipLaunchCtrl = (ShipLaunchController)FindObjectOfType(typeof(ShipLaunchController));
        // All five slots get generated cards, then slot 1 is replaced by the deserialized saved
        // card. finishGame later saves that same slot.
        prepareOponentsCard();
        if (!debugCards)
        {
            oponentsCard[1] = PlayerCardSerializable.deserialize();
        }
        levelInfo = (BringDialogAtLevelStart)FindObjectOfType(typeof(BringDialogAtLevelStart));
        dialog = (NewDialog)FindObjectOfType(typeof(NewDialog));
        loading = (Loading)FindObjectOfType(typeof(Loading));
    }

    void prepareOponentsCard()
    {
        if (debugCards)
        {
            return;
        }
        oponentsCard = new PlayerCardSerializable[5];
        for(var i = 0; i < oponentsCard.Length; i++) {
            oponentsCard[i] = PlayerCardSerializable.createForLevel(opponentPower);
        }
    }

    public void setMessages(Messages messages)
    {
        this.messages = messages;
    }

    public void setCtx(BattleContext ct)
    {
        ctx = ct;
    }

    public void setShootExample(GameObject shoot)
    {
        this.shootObject = shoot;
    }

    public void setShootCtr(ShootingController sct)
    {
        shootCtrl = sct;
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public PlayerCard findPlayerCard(Fraction fraction)
    {
        // Indexes the card array by the fraction's integer value, so every fraction in use must
        // map to 0 to 4.
        return oponentsCard[(int) fraction];
    }



 


	public bool checkPlanetInfected (GameObject planetGameObject)
	{
		var planet = (Planet) planetGameObject.GetComponent (typeof(Planet));
		return planet.infected;
	}

	public void setPlanetInfected (GameObject planetGameObject)
	{
		var planet = (Planet) planetGameObject.GetComponent (typeof(Planet));
		planet.infected = true;
	}

	public void planetDisiseFinished (Planet planet)
	{
		planet.infected = false;
	}

    /// <summary>
    /// The attacker's time level plus one, minus the owner's protection, floored at 0, times
    /// disiseTime. With levels 4 and 4 the difference is 1, giving 10 seconds. When the attacker
    /// already owns the planet, the result is divided by 3, about 3.3 seconds.
    /// </summary>
    public float getDisiseTime(Planet planet, Fraction atacker)
    {
        var atackerCard = findPlayerCard(atacker);
        var planetOwnerCard = findPlayerCard(planet.fraction);
        var atackerDisiseLevel = atackerCard.getDisiseTimeLevel() + 1;
        var planetOwnerProtect = planetOwnerCard.getDisiseProtectionLevel();
        var diff = atackerDisiseLevel - planetOwnerProtect;
        if (diff < 0)
        {
            diff = 0;
        }
        var result = disiseTime * diff;
        if (planet.fraction == atacker)
        {
            result /= 3;
        }
        return result;
    }
    
    /// <summary>
    /// Scales the planned cap by 1 + 0.25 per level, e.g. level 4 doubles a planned 60 to 120.
    /// </summary>
    public int whatIsPlanetMax(Planet planet, int planned)
    {
        var ownerCart = findPlayerCard(planet.fraction);
        var maxPlanetLevel = ownerCart.getPlayerMaxPlanetUnitsLevel();
        var multiplier = 0.25f * maxPlanetLevel + 1;
        return (int) (planned * multiplier);
    }

    /// <summary>
    /// Estimates the units gained over a time span. The recreation interval and per-tick increase
    /// are recomputed from the owner's card, and both ignore the zero values passed in.
    /// </summary>
    public int howPlanetIncreases (Planet planet, float time)
    {
        var planetIncreaseIterval = getUnitRecreationTime(planet, 0);
        var units = howToIncreasePlanetUnits(planet, 0);
        return (int) (time / planetIncreaseIterval * units);
    }

    /// <summary>
    /// BigCannon and both Defender types never grow. Otherwise the growth is level/2 + 1 + size/3:
    /// level 4 and size 1 give 3.33, truncated to 3. Infection subtracts 8 minus protection, which
    /// Dis planets are spared. With protection 4 the example gives (int)(-0.67) = 0; with
    /// protection 2 it gives -2, shrinking the planet.
    /// </summary>
    public int howToIncreasePlanetUnits(Planet planet, int planned)
    {
        if (planet is BigCannon)
        {
            return 0;
        }
        if (planet is Defender)
        {
            return 0;
        }
        if (planet is Defender2)
        {
            return 0;
        }

        var playerCard = findPlayerCard(planet.fraction);
        var result = playerCard.getUnitsIncreaseLevel() / 2f + 1 + planet.size / 3;

        if (planet is Dis)
        {
            return (int) result;
        }
        if (planet.infected)
        {
            var myProt = playerCard.getDisiseProtectionLevel();
            var maxProt = 8;
            var diff = maxProt - myProt;
            result -= diff;
        }

        return (int) result;
    }

    public int getRealInvasionUnits(Planet target, GameObject ship, Fraction fraction, int officalUnits)
    {
        return officalUnits;
    }


    public void updatePlanetAfterUnitsChange(Planet planet)
	{
		shootCtrl.updateCannonable(planet);
        planet.createUnitTime = getUnitRecreationTime(planet, planet.createUnitTime);
	}


    /// <summary>
    /// Tutorial listeners hear about every arrival. A change of owner also re-registers the planet
    /// with the shooting controller and recomputes its recreation time for the new owner's card.
    /// </summary>
    public void updatePlanetAfterAtack(Planet targetAfterInvasion, GameObject ship, Fraction prevFraction, Fraction fraction, int realUnits)
    {
        if (tutorialListener != null)
        {
            tutorialListener.onShipComesToPlanet();
        }
        if (targetAfterInvasion.fraction != prevFraction) {
			shootCtrl.updateCannonable(targetAfterInvasion);
            targetAfterInvasion.createUnitTime = getUnitRecreationTime(targetAfterInvasion, targetAfterInvasion.createUnitTime);
            if (tutorialListener != null)
            {
                tutorialListener.onPlanetOwned();
            }
        }
    }

    public int getAtackCost(Planet source, GameObject target)
    {
        return getAtackCost(source.fraction);
    }

    public int getAtackCost(Fraction fraction)
    {
        return 0;
    }

    public int getAtackCount(Planet source, int suggested)
    {
        return suggested;
    }

    public int getPlanetUnitsAfterLaunch(Planet source, int sent, int suggested)
    {
        return suggested;
    }

    public bool allowForAtack(Planet source, GameObject target)
    {
        return true;
    }

    /// <summary>
    /// Integer halving of the remaining levels: big cannon level 0 costs 2, levels 1 and 2 cost 1,
    /// and levels 3 and 4 cost 0.
    /// </summary>
    public int getBigCannonShipShootCost(Fraction fraction)
    {
        var player = findPlayerCard(fraction);
        return (4 - player.getBigCanonLevel()) / 2;
    }
    
    public int getBigCannonUnits(Fraction fraction, int result)
    {
        var player = findPlayerCard(fraction);
        var multiplyer = 2 + player.getBigCanonLevel();
        return result * multiplyer;
    }

    /// <summary>
    /// Ships from a Landing use the big ship prefab; all others use shipPrefabs[1]. The suggested
    /// prefab is not used.
    /// </summary>
    public GameObject chooseShipPrefab(Planet source, GameObject target, GameObject suggestedPrefab)
    {
        if(source is Landing) {
            return ctx.bigShipPrefab;
        }
        return ctx.shipPrefabs[1];
    }

    public float getShipMaxSpeed(Planet source, GameObject target, GameObject ship, float suggested)
    {
        var fr = source.getFraction();
        var player = findPlayerCard(fr);
        var shipLevel = player.getShipLevel();
        var shipUpgradeLevel = player.getShipUpgradeLevel();
        // Big ships use half the levels, truncated by integer division: levels 3 and 4 become 1
        // and 2.
        var bigShip = (BigShip)ship.GetComponent(typeof(BigShip));
        if (bigShip != null)
        {
            shipLevel /= 2;
            shipUpgradeLevel /= 2;
        }
        return calculateShipSpeed(shipLevel, shipUpgradeLevel);
    }

    float calculateShipSpeed(float shipLevel, float shipUpgrade)
    {
        var levelDiff = (maximalShipSpeed - minimalShipSpeed) / 11;
        // Each level point adds a twelfth-of-range step. With the defaults, level 3 and upgrade 4
        // give 3 + 10 * 12/11 ≈ 13.9; a big ship at 1 and 2 gets 3 + 4 * 12/11 ≈ 7.4.
        var result = minimalShipSpeed + (shipLevel * 2 + shipUpgrade) * levelDiff;
        return result;
    }

    BattleSounds sounds;

    public void shipStarted(GameObject ship)
    {
        if (tutorialListener != null)
        {
            tutorialListener.onShipStarted();
        }
        sounds.playShipStart();
        var cannonable = (Cannonable)ship.GetComponent(typeof(Cannonable));
        if (canFire(cannonable))
        {
            markAsCanShoot(cannonable);
        }
        // Registering with shootCtrl puts the ship in cannonableToShootTask, the table that target
        // and kamikaze searches read.
        shootCtrl.addCannonable(cannonable);

    }

    public void shipRemoved(GameObject ship)
    {

        var cannonable = (Cannonable)ship.GetComponent(typeof(Cannonable));
        shootCtrl.removeCannonable(cannonable);
    }

    public void initializePlanet(GameObject planet)
    {
        var cannonablePlanet = (Cannonable)planet.GetComponent(typeof(Cannonable));

        shootCtrl.addCannonable(cannonablePlanet);
        if (canFire(cannonablePlanet))
        {
            markAsCanShoot(cannonablePlanet);
        }
    }

    public void markAsCanShoot(Cannonable can)
    {

    }



    /// <summary>
    /// Depends only on the owner's recreation level, e.g. level 4 gives 1 second; the suggested
    /// value is not used.
    /// </summary>
    public float getUnitRecreationTime(Planet planet, float suggested)
    {
        var fraction = planet.fraction;
        var card = findPlayerCard(fraction);
        var level = card.getUnitRecreationTimeLevel();
        return (5 - level);
    }

    public bool canFire(Cannonable cannonable)
    {
        return true;
    }

    /// <summary>
    /// Returns a negative value: its size is the shoot points spent and its sign is the damage
    /// direction. A card level of 1 gives -2; a Defender counts two levels higher, capped at 4,
    /// giving -4. Defender2 uses its own shootPower.
    /// </summary>
    public int getShootPower(Cannonable source, Cannonable target)
    {
        if(source is Defender2)
        {
            var def = (Defender2)source;
            return def.shootPower;
        }
        var sourceFraction = source.getFraction();
        var card = findPlayerCard(sourceFraction);
        var level = card.getCanonPowerLevel();
        if (source is Defender) {
            level += 2;
            if (level > 4)
            {
                level = 4;
            }
        }
        return -1 - level;
    }

    public void destroyShip(Cannonable target)
    {
        if (target.explode())
        {
            sounds.explode();

            if (target.isKamikazze())
            {
                var ownerOfDebris = target.getFraction();
				applyKamikazzeExplosion(target.getGameObject().transform.position, target.getFraction());
            }
        }
    }




    /// <summary>
    /// Blast damage falls off linearly from 20 at the center to 0 at 40 units, e.g. 15 at distance
    /// 10.
    /// </summary>
    private static float maxKamikazzeDist = 40;
    private static float kamikazzePowerPerDist = 20 / maxKamikazzeDist;
    private static float maxKamikazzePower = 20f;
    private void applyKamikazzeExplosion(Vector3 explosionPos, Fraction fr)
    {
        ArrayList list = getOpponentObjects(fr);
        foreach (Cannonable cannonable in list)
        {
            var cannonablePosition = cannonable.getGameObject().transform.position;
            float dist = (explosionPos - cannonablePosition).magnitude;
            if (dist > maxKamikazzeDist)
            {
                continue;
            }
            var unitsInCannonable = cannonable.getUnits();
            var hit = maxKamikazzePower - dist * kamikazzePowerPerDist;
            var intHit = (int) hit;
            if (intHit > unitsInCannonable)
            {
                intHit = unitsInCannonable;
            }
            // Damage is capped at the victim's units. A victim drained to zero is passed to
            // destroyShip, so a destroyed kamikaze can set off further blasts.
            cannonable.changeUnits(-intHit);
            if (intHit == unitsInCannonable)
            {
                destroyShip(cannonable);
            }
        }

    }

    /// <summary>
    /// Collects cannonables of other fractions that still hold units, so empty objects take no
    /// blast damage.
    /// </summary>
    private ArrayList getOpponentObjects(Fraction fr)
    {
        ArrayList list = new ArrayList();
        var hash = shootCtrl.cannonableToShootTask;
        foreach (DictionaryEntry entity in hash)
        {
            var cannonable = (Cannonable)entity.Key;
            if (cannonable.getFraction() == fr)
            {
                continue;
            }
            if (cannonable.getUnits() == 0)
            {
                continue;
            }
            list.Add(cannonable);

        }
        return list;
    }

    public int getShipLaunchExtraUnitsQuantity(Fraction fraction)
    {
        var card = findPlayerCard(fraction);
        return card.getShipLevel();
    }

    public void fire(Cannonable source, Cannonable target)
    {
        var power = getShootPower(source, target);
        var sourceCart = findPlayerCard(source.getFraction());
        // Defender2 pays from its own bullets. A shot that would leave fewer than zero is not
        // fired, e.g. 3 bullets against a cost of 4.
        if (source is Defender2)
        {
            var def = (Defender2)source;
            var bullets = def.bullets + power;
            if (bullets < 0)
            {
                return;
            }
            def.bullets = bullets;
            def.refreshUnits();
        }
        // Other non-defender sources pay shoot points from their owner's card. When they run out,
        // the player gets one "no bullets" message until any shot succeeds again and resets the
        // flag.
        if (!(source is Defender) && !(source is Defender2) && !sourceCart.decreaseShoots(-power))
        {
            if (!buletsFinishMessaged && source.getFraction() == Fraction.OWN)
            {
                buletsFinishMessaged = true;
                messages.addMessage("Have no bulets ...", false);
            }
            return;
        }
        if (buletsFinishMessaged)
        {
            buletsFinishMessaged = false;
        }


        if (!(target is BigShip))
        {
            // The owner's ship level offsets the power, and the total is clamped so a hit never
            // adds units. Power -5 with ship level 3 deals 2; ship level 6 deals none. BigShip
            // targets take no damage here.
            var sourceUnitsInc = sourceCart.getShipLevel();
            power += sourceUnitsInc;
            if (power > 0)
            {
                power = 0;
            }
            target.changeUnits(power);
        }
        var bulletObj = Instantiate(shootObject) as GameObject;
        bulletObj.transform.position = source.getGameObject().transform.position;
        var bullet = (Bullet)bulletObj.GetComponent(typeof(Bullet));
        bullet.target = target.getGameObject();
        var unitsInTarget = target.getUnits();
        if (unitsInTarget == 0)
        {
            destroyShip(target);
        }

    }
    bool buletsFinishMessaged = false;
    /// <summary>
    /// The interval is 2.5 - 0.5 * level, so level 4 reloads every 0.5 seconds. Defenders count two
    /// levels higher, capped at 4, and Defender2 uses its own shootTime.
    /// </summary>
    public float getReloadInterval(Cannonable cannonable)
    {
        var fraction = cannonable.getFraction();
        var card = findPlayerCard(fraction);
        var level = card.getCanonReloadLevel();
        if (cannonable is Defender2)
        {
            var def = (Defender2)cannonable;
            return def.shootTime;
        }
        if (cannonable is Defender) {
            level += 2;
            if (level > 4)
            {
                level = 4;
            }
        }
        var interval = 2.5f - level * 0.5f;
        return interval;
    }

    /// <summary>
    /// Level 0 yields a range of 0. Each level adds shootRangePerLevel on top of minShootDist, so
    /// level 4 reaches 1 + 1 = 2 with the defaults, the fixed range of Defender2.
    /// </summary>
    public float getPoweredShootDistance(Cannonable cannonable)
    {
        if (cannonable is Defender2)
        {
            return minShootDist + 4 * shootRangePerLevel; 
        } 
        var fraction = cannonable.getFraction();
        var card = findPlayerCard(fraction);
        var level = card.getCanonDistanceLevel();
        if (cannonable is Defender) {
            level += 2;
            if (level > 4)
            {
                level = 4;
            }
        }
        var difference = shootRangePerLevel * level;
        var dist = 0f;
        if (difference > 0)
        {
            dist = minShootDist + difference;
        }
        return dist;
    }

    public bool atackAllowed(Cannonable source, Cannonable target)
    {
        // Planet-to-planet shots are refused before the defender check runs, and planets also need
        // their card's shooting permission.
        if (source is Planet && target is Planet)
        {
            return false;
        }
        if (source is Defender || source is Defender2)
        {
            return true;
        }
        var card = findPlayerCard(source.getFraction());
        if (source is Planet && !card.canPlanetsCanShoot())
        {
            return false;
        }
        return true;
    }

    private bool winner;
    private bool levelFinished = false;

    public void finishGame(bool winner)
    {
        this.winner = winner;
        levelFinished = true;

        // A win unlocks the next level and adds the level's cash reward to slot 1's card, then
        // saves it before showing the dialog.
        if (winner)
        {
            var card = oponentsCard[1];
            card.unlockNextLevel();
            card.cash += levelInfo.cashForWin;
            PlayerCardSerializable.serialize(card);
            dialog.showDialog("You won!", winDescrption, false, string.Empty, "continue", this);
        } else
        {
            dialog.showDialog("You loose.", looseDescription, true, "restart", "exit", this);
        }
            
    }

    public void onBackPressed(int id)
    {
       // Treated as button 1 of the dialog: exit after a loss, or the normal win path after a win.
       onClosed(0, 1);
    }

    public void onClosed(int id, int button)
    {
        // Dialog closes before finishGame are ignored.
        if (!levelFinished)
        {
            return;
        }
        if (winner)
        {
            winnerClose();
        } else
        {
            // Button 0 reloads the current scene. Any other button records a loss in PlayerPrefs
            // and loads scene 1.
            if (button == 0)
            {
                loading.analyticsEvent("level_loose_restart_" + (Application.loadedLevel - 1));
                loading.startLoading(Application.loadedLevel, true);
            } else
            {
                loading.analyticsEvent("level_loose_exit_" + (Application.loadedLevel - 1));
                PlayerPrefs.SetInt("levelFinished", 0);
                loading.startLoading(1, false);
            }
        }
    }

    public void winnerClose()
    {
        PlayerPrefs.SetInt("levelFinished", 1);
        loading.analyticsEvent("level_success_" + (Application.loadedLevel - 1));
        // From scene index 49, the ending flag is saved and scene 50 is loaded; every other win
        // returns to scene 1.
        if (Application.loadedLevel == 49)
        {
            PlayerPrefs.SetInt(CreditsScreenDialog.PREFS_SHOW_ENDING, 1);
            PlayerPrefs.Save();
            loading.startLoading(50, false);
        } else
        {
            loading.startLoading(1, false);
        }
    }

 


    

    
}
