/*
 * Plans ship launches on a timer for every fraction except NEUTRAL and OWN, and keeps a mirror of
 * planets and in-flight ships for that planning to read. The game reports planet registration,
 * unit changes, launches, arrivals and ship losses through the public methods. These refresh
 * AiPlanet snapshots in table and record each ship's Atack in shipAtacks and on its target's
 * arrival-sorted list. Every two seconds Update tries findBestAttack, balanceForces,
 * atackDefenders and, if enabled, tryToSupportBigCannon in that order, and sends the first
 * non-null plan to the ShipLaunchController. Arrivals and losses also run checkGameFinished, which
 * reports the result to PowerUpsForces once.
 */
using UnityEngine;
using System.Collections;

public class AiLogic : MonoBehaviour
{
	private ShipLaunchController shipLaunchControllerScript;
	public float minSpeed;
	
	/// <summary>
	/// Keyed by planet GameObject; holds the AiPlanet snapshot that initializePlanet created for
	/// it.
	/// </summary>
	private Hashtable table = new Hashtable();
	/// <summary>
	/// Keyed by ship GameObject; holds the Atack recorded at launch until the ship arrives or is
	/// destroyed.
	/// </summary>
	private Hashtable shipAtacks = new Hashtable();
	
	/// <summary>
	/// Limits the offer loop in planAtacksToDestroy: a plan that needs more than maxAtacks + 1
	/// rounds returns null.
	/// </summary>
	public int maxAtacks;
	private PowerUpsForces powerUps;
	public bool doNotAtack;
	public bool doNotAtackBigNeutrals;
	public bool forceCooperate;
	public bool supportBigCannons;
	
	/// <summary>
	/// The value that findBestAttack restores expectedOpponentDestruction to after an accepted
	/// plan. It starts as the inspector value, and checkIfAtackIsNotToExpensive may raise it to
	/// 1.2.
	/// </summary>
	private float expectedOpponentDesctructionTemplate;
	/// <summary>
	/// Used as the per-launch shoot cost when planning in findBestAttack and balanceForces.
	/// </summary>
	public int averageShipShootHitUnits;
	/// <summary>
	/// Ratios that checkIfAtackIsNotToExpensive applies to the totals of the strongest and weakest
	/// other non-neutral fraction.
	/// </summary>
	public float cancelIfSmallerThanBest = 0.3f;
	public float cancelIfSmallerThanWorst = 0.6f;
	public float decreaseOpponentDestructionPerRound = 0f;
	/// <summary>
	/// Latched by checkGameFinished; once true, later checks return false, so handleFinish runs
	/// only once.
	/// </summary>
	private bool finished;
	private bool won;
	public bool winAfterNeutralEliminate;
	/// <summary>
	/// Multiplier on the units a plan must send, applied in the six-argument planAtacksToDestroy.
	/// </summary>
	public float expectedOpponentDestruction = 1f;
	/// <summary>
	/// Seconds of target growth that findBestAttack asks howPlanetIncreases to add to the cost.
	/// </summary>
	public float averageFlightTime = 3f;
	public bool cancelAtacksFromSamePlanet = true;
	public bool atackDistanceCheck = true;
	
	/// <summary>
	/// Orders attacks by expected arrival time, earliest first.
	/// </summary>
	private class AtackComparer : IComparer  {
    	#region IComparer Members
    	public AtackComparer(){}
	    public int Compare(object x, object y)    {
			Atack atack = (Atack) x;
			Atack atack2 =  (Atack) y;
			float diff = atack.expectedAriveTime - atack2.expectedAriveTime;
			if(diff < 0) {
				return -1;
			}else  if(diff == 0) {
				return 0;
			}else  if(diff > 0) {
				return 1;
			}
	    	return 0;
	    }
		#endregion
	}
	/// <summary>
	/// Puts planets of the given fraction first, then other non-neutral planets, then neutrals.
	/// </summary>
	private class ResultComparer : IComparer{
    	#region IComparer Members
		private Fraction fraction;
    	public ResultComparer(Fraction fraction){
			this.fraction = fraction;
    	}
	    public int Compare(object x, object y)    {
			AiLogic.AiPlanet planet = (AiLogic.AiPlanet) x;
			AiLogic.AiPlanet planet2 = (AiLogic.AiPlanet) y;
			if(planet.fraction == fraction && planet2.fraction == fraction){
				// Within the fraction, larger garrisons come first, e.g. 30 before 12.
				return planet2.units - planet.units;		
			}else if(planet.fraction == fraction && planet2.fraction != fraction){
				return -1;			
			}else if(planet2.fraction == fraction && planet.fraction != fraction){
				return 1;			
			}else if(planet.fraction != Fraction.NEUTRAL && planet2.fraction != Fraction.NEUTRAL){
				return planet.units - planet2.units;			
			}else if(planet.fraction == Fraction.NEUTRAL && planet2.fraction == Fraction.NEUTRAL){
				return planet.units - planet2.units;
			}else if(planet.fraction == Fraction.NEUTRAL){
				return 1;				
			}else if(planet2.fraction == Fraction.NEUTRAL){
				return -1;				
			}else{
				Debug.Log("Tu nie moze sie pojawic");
			}
	    	return 0;
	    }
		#endregion
	}
	
	
	
	
	/// <summary>
	/// Shared by every AiPlanet so that addAttack keeps each attacks list in arrival order.
	/// </summary>
	private static AtackComparer atackComparer = new AtackComparer();
	/// <summary>
	/// Snapshot of one planet, plus the attacks heading to it, that the planner can copy and
	/// project forward without touching the live Planet.
	/// </summary>
	private class AiPlanet{
		public Vector3 position;
        public Fraction fraction;
		public float score;
		public int units;
        public GameObject planet;
        public Planet planetScript;
		/// <summary>
		/// Set by applyAtacks when the last attack it applied changed the owner; it is never
		/// cleared.
		/// </summary>
		public bool lastAtackWillChangeFraction;
		public ArrayList attacks = new  ArrayList();
			
		public AiPlanet(){
		}
		
		public AiPlanet(GameObject planetGameObject){
            planet = planetGameObject;
            planetScript = (Planet) planetGameObject.GetComponent(typeof(Planet));
		}
		
		/// <summary>
		/// Pulls position, owner and units from the live Planet; the event handlers call it before
		/// they use the snapshot.
		/// </summary>
		public void refreshState() {
			position = planet.transform.position;
			fraction = planetScript.fraction;
			units = planetScript.units;
		}

		/// <summary>
		/// Re-sorts after each insert, because applyAtacks stops at the first attack later than its
		/// cutoff.
		/// </summary>
		public void addAttack(Atack atack){
			attacks.Add(atack);
			attacks.Sort(atackComparer);
		}
		
		/// <summary>
		/// Only drops the arrived ship's attack. The planet's new units come from refreshState,
		/// which AiLogic.shipComes runs first.
		/// </summary>
		public  void shipComes(Atack toRemove, AiPlanet target, int units, Fraction fraction) {
			removeAtack(toRemove);
		}
		public void removeAtack(Atack toRemove){
			attacks.Remove(toRemove);
		}
		
		/// <summary>
		/// ArrayList.Clone gives a new list holding the same Atack objects, so adding or removing
		/// on the copy leaves the original list alone. score and lastAtackWillChangeFraction are
		/// not copied.
		/// </summary>
		public AiPlanet copy(){
			AiPlanet planet = new AiPlanet();
			planet.fraction = fraction;
			planet.position = position;
			planet.units = units;
			planet.planet = this.planet;
			planet.planetScript = this.planetScript;
			planet.attacks = (ArrayList) attacks.Clone();
			return planet;
		}
		
		public AiPlanet afterApplyAllAtacks(){
			AiPlanet planet = new AiPlanet();
			planet.units = units;
			planet.fraction = fraction;
			planet.planet = this.planet;
			planet.attacks = (ArrayList) attacks.Clone();
			// Must run on the new object, since applyAtacks rewrites units and fraction in place;
			// -1 means no time cutoff.
			planet.applyAtacks(-1);
			planet.planetScript = this.planetScript;
			return planet;
		}
		
		/// <summary>
		/// Plays the sorted attacks forward on targetPlanet. A same-fraction attack adds its units;
		/// any other subtracts them, and if the attacker is larger it takes the planet with the
		/// remainder.
		/// </summary>
		public static void applyAtacks(AiPlanet targetPlanet , float atTime){
			
			Fraction startState = targetPlanet.fraction;
			Fraction prevState = targetPlanet.fraction;
			foreach(Atack atack in targetPlanet.attacks){
				// Only a positive atTime cuts off. Returning here also skips the flag update at
				// the end.
				if(atTime > 0 && atack.expectedAriveTime > atTime){
					return;//dalej zaglebiac sie nie ma sensu bo atacks jest posortowane			
				}else{
					if(atack.fraction == targetPlanet.fraction){
						targetPlanet.units  = targetPlanet.units + atack.units;
					}else{
						// A tie leaves zero units and keeps the owner; 10 defenders against 15
						// attackers leaves 5 units of the attacker's fraction.
						if(targetPlanet.units >= atack.units){		
							targetPlanet.units  = targetPlanet.units - atack.units;
						}else{		
							targetPlanet.units = atack.units - targetPlanet.units;
							targetPlanet.fraction = atack.fraction;
						}
					}	
				}
				// After each attack, startState holds the owner before it and prevState the owner
				// after it, so the flag reflects only the last attack.
				startState = prevState;
				prevState = targetPlanet.fraction;
			}
			if(prevState != startState) {
				targetPlanet.lastAtackWillChangeFraction = true;
			}
		}
		
		public void applyAtacks(float atTime){
			applyAtacks(this, atTime);
		}
	}
	
	/// <summary>
	/// One ship's expected arrival at a target, used both for recorded launches and for planned
	/// ones.
	/// </summary>
	private class Atack{
		public AiPlanet source;
		public AiPlanet target;
		public int units;
		public Fraction fraction;
		public float expectedAriveTime;
		/// <summary>
		/// Float division means a speed of zero gives an infinite arrival time rather than an
		/// exception.
		/// </summary>
		public Atack(AiPlanet source,AiPlanet target, int units, float speed){
			// Example: distance 10 at speed 5 gives 10/5 = 2 seconds.
			float distance = (target.position - source.position).magnitude;
			float expectedTime = distance / speed;
			float currentTime = Time.time;
			float ariveTime = currentTime + expectedTime;
			this.source = source;
			this.target = target;
			this.units = units;
			// The fraction is taken from the source at construction and does not follow later
			// ownership changes.
			this.fraction = source.fraction;
			this.expectedAriveTime = ariveTime;
		}
	}
	
	/// <summary>
	/// Normalises distances in calculateScoreForPlanet: an average distance equal to it adds 0
	/// points, and a larger one subtracts.
	/// </summary>
	public float maxDistance = 120f;
	void Awake(){
        powerUps = (PowerUpsForces) FindObjectOfType(typeof(PowerUpsForces));
        // Keeps the starting multiplier so that findBestAttack can restore it after the per-round
        // decrease.
        expectedOpponentDesctructionTemplate = expectedOpponentDestruction;
	}
	public void setShipLaunchController(ShipLaunchController ctrl){
		shipLaunchControllerScript = ctrl;	
	}

    /// <summary>
    /// -1 marks that no plan has run yet.
    /// </summary>
    private float lastPlanTime = -1;
	void Update()
	{
		// The first frame only starts the clock, so the first plan comes just over two seconds
		// later.
		if(lastPlanTime == -1){
			lastPlanTime = Time.time;
		}
        if(Time.time - lastPlanTime > 2)
        {
        	lastPlanTime = Time.time;
            // While planning keeps failing, this factor shrinks every round, so later plans send
            // fewer ships. findBestAttack resets it once an attack is accepted.
            expectedOpponentDestruction -= decreaseOpponentDestructionPerRound;
            foreach (Fraction fraction in System.Enum.GetValues(typeof(Fraction)))
            {
                Fraction currentFrac = fraction;
                if (currentFrac == Fraction.NEUTRAL || currentFrac == Fraction.OWN)
                {
                    continue;
                }
                // Fallback chain: each strategy runs only when the earlier ones returned null. An
                // empty list still counts as a plan and stops the chain.
                ArrayList bests = null;
                if (!doNotAtack)
                {
                    bests = findBestAttack(currentFrac);
                }
                if (bests == null)
                {
                    bests = balanceForces(currentFrac);
                }
                if (bests == null)
                {
                    bests = atackDefenders(fraction);
                }
                if (bests == null)
                {
                    if (supportBigCannons)
                    {
                        bests = tryToSupportBigCannon(fraction);
                        if (bests == null)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }

                // Tracks the source planets already used in this plan; endgable is false for the
                // second and later attacks from the same source.
                ArrayList firedList = new ArrayList();
                foreach (Atack atack in bests)
                {
                	bool endgable = true;
                	if(!firedList.Contains(atack.source)){
                		firedList.Add(atack.source);
                	}else{
                		endgable = false;
                	}
                	// With cancelAtacksFromSamePlanet, only the first attack from each source
                	// launches; otherwise all of them do. launchShip gets only the two planets, so
                	// the planned unit counts are used only during planning.
                	if(!cancelAtacksFromSamePlanet || (cancelAtacksFromSamePlanet && endgable != false)){
                    	shipLaunchControllerScript.launchShip(atack.source.planet, atack.target.planet);
                	}
                }
            }
        }
  	}
    public int randomizeFromPlanets = 3;
    /// <summary>
    /// Score = 10 if neutral, plus 10/7/5/3/0 for garrisons of ≤5, &lt;10, &lt;20, &lt;30 or more
    /// units, plus size/2, plus (1 - averageDistance/maxDistance)·20. For example, a neutral planet
    /// with 8 units, size 4 and an average distance of 60 against a maxDistance of 120 scores
    /// 10+7+2+10 = 29.
    /// </summary>
    private void calculateScoreForPlanet(AiPlanet planetToCalculate, ArrayList myPlanets)
    {
        Planet planet = planetToCalculate.planetScript;
        float score = 0;

        //NEUTRAL PLANETS SHOULD SCORE HIGH
        if (planetToCalculate.fraction == Fraction.NEUTRAL)
        {
            score += 10;
        }
        //PLANETS WITH SMALLER UNITS QUANTITY SHOULD SCORE HIGH
        int units = planetToCalculate.units;
        if (units <= 5)
        {
            score += 10;
        }
        else
        if (units < 10)
        {
            score += 7;
        }
        else
        if (units < 20)
        {
            score += 5;
        }
        else
        if (units < 30)
        {
            score += 3;
        }
        //BIGGER PLANETS SHOULD SCORE HIGH
        score += planetToCalculate.planetScript.size / 2f;


        //CALCULATE THE AVERAGE DISTANCE
        Vector3 myPos = planetToCalculate.planetScript.gameObject.transform.position;
        int numOfUnits = 0;
        float averageDistance = 0;
        // The distance is weighted by each of our planets' units, so large garrisons pull the
        // average toward them.
        foreach (AiPlanet ai in myPlanets)
        {
            float distance = (ai.planetScript.gameObject.transform.position - myPos).magnitude;
            averageDistance += distance * ai.units;
            numOfUnits += ai.units;
        }
        // If myPlanets hold no units, this is 0/0 in float arithmetic, which makes the score NaN.
        averageDistance /= numOfUnits;
        //PLANET CLOSER TO OUR PLANETS SHOULD SCORE HIGH
        float normDistance = averageDistance / maxDistance;
        score += (1.0f - normDistance) * 20f;
        planetToCalculate.score = score;
    }

    /// <summary>
    /// Scores the planet, then fills bests up to size entries. Once bests is full, the planet
    /// replaces the first entry it outscores.
    /// </summary>
    private void handleBest(ArrayList bests, int size, AiPlanet planet, ArrayList myPlanets) {
        calculateScoreForPlanet(planet,myPlanets);
        int i;
        if (bests.Count < size)
        {
            bests.Add(planet);
            return;
        }
        AiPlanet bestPlanet = null;
        // The entry replaced is the first lower-scoring one in list order, not necessarily the
        // lowest.
        for (i = 0; i < bests.Count; ++i)
        {
            AiPlanet bestOne = (AiPlanet)bests[i];
            if (planet.score > bestOne.score)
            {
                bestPlanet = bestOne;
                break;
            }
        }
        if (bestPlanet != null)
        {
            bests.Remove(bestPlanet);
            bests.Add(planet);
        }
    }

    /// <summary>
    /// Matches on the cached fraction from the last refreshState, not on projected ownership.
    /// </summary>
    private ArrayList findOwnPlanets(Fraction fraction)
    {
    	ArrayList myPlans =  new ArrayList();
		foreach (System.Collections.DictionaryEntry entry in table)
		{
		    AiPlanet planet = (AiPlanet) entry.Value;
			if (planet.fraction == fraction)
			{
				myPlans.Add(planet);
			}
		}
		return myPlans;
    }

    /// <summary>
    /// Picks one target not owned by fraction after all recorded attacks are projected. Candidates
    /// must be close to our centre and at most two-thirds of our total units. The survivors are
    /// ranked by averageUnits - units + size, with special planet types returned first.
    /// </summary>
    private AiPlanet findBestPlanetForAttack(Fraction fraction){
		ArrayList scores = new ArrayList();
		ArrayList myPlans = findOwnPlanets(fraction);
		Vector3 myCenter = Vector3.zero;
		int units = 0;
		foreach(AiPlanet a in myPlans){
			units +=a.units;
			myCenter += a.planetScript.transform.position;
		}
		if(units == 0){
			return null;
		}
		// Our centre is the plain average of our planets' positions, not weighted by units.
		myCenter = myCenter/myPlans.Count;
		// Integer arithmetic; 31 units gives 62/3 = 20.
		int maxAtackUnits = units * 2 / 3;
		
		float avaregeDistancesSum = 0f;
		float minDistance = 1000000f;
		int plansForAverage = 0;
		int averageUnits = 0;
		foreach (System.Collections.DictionaryEntry entry in table)
		{
		    AiPlanet planet = (AiPlanet) entry.Value;
            // Works on a projection, so a planet that pending attacks will capture for us is
            // skipped as already ours.
            planet = planet.afterApplyAllAtacks();
			if (planet.fraction == fraction)
			{
			}
			else
			{
				plansForAverage ++;
				float a = (myCenter - planet.planetScript.transform.position).magnitude;
                avaregeDistancesSum += a;
                averageUnits += planet.units;
                if(a < minDistance){
                    minDistance = a;
                }
				// Planets that are too strong still count toward the averages and the nearest
				// distance; they are only excluded as targets.
				if (planet.units > maxAtackUnits)
				{
					continue;
				}
                planet.score = a;
                scores.Add(planet);
			}
		}
        if (scores.Count == 0)
        {
            return null;
        }
        avaregeDistancesSum /= plansForAverage;
        averageUnits /= plansForAverage;


        // Ascending by distance, which is held in score for now.
        scores.Sort(aiIncreaseScoreComparer);
        int maxI = -1;
		// The cutoff is the first candidate farther than the average distance or three times the
		// nearest one.
		minDistance*= 3f; 	

		//select planets with distance better than average or best one *3
		for (int i = 0; i < scores.Count; i++)
		{
			AiPlanet aip = (AiPlanet) scores[i];
			if (aip.score > avaregeDistancesSum || aip.score > minDistance)
			{
				maxI = i;
				break;
			}
		}

        // If even the nearest candidate is past the cutoff, maxI is 0 and the list empties, so the
        // method returns null.
        if (atackDistanceCheck && maxI >= 0) {
			scores.RemoveRange(maxI,scores.Count - maxI);
		}
		
		if(scores.Count ==0){
			return null;
		}
        foreach (AiPlanet aip in scores)
        {
            Planet p = aip.planetScript;
            // Under forceCooperate, planets of other non-neutral fractions get score 0 and skip
            // the special-type check below.
            if (forceCooperate && aip.fraction != Fraction.OWN && aip.fraction != Fraction.NEUTRAL)
            {
                aip.score = 0;
                continue;
            }
            //select most proffitable by units leeched - units + size
            aip.score =  averageUnits - aip.units + p.size;
            if (doNotAtackBigNeutrals && aip.units > averageUnits && aip.fraction == Fraction.NEUTRAL)
            {
                aip.score -= 100;
            }
            // The first Dis, Defender or Landing in distance order wins regardless of score.
            if (p is Dis || p is Defender || p is Landing)
            {
                return aip;
            }
        }
        scores.Sort(aiDecreaseScoreComparer);   
        			
        // Returns the best OWN or NEUTRAL candidate, or null when only other fractions remain.
        if (forceCooperate)
        {
            foreach (AiPlanet aip in scores)
            {
                if (aip.fraction != Fraction.OWN && aip.fraction != Fraction.NEUTRAL)
                {
                    continue;
                }
                return aip;
            }
            return null;
        }
        return (AiPlanet) scores[0];
    }

    /// <summary>
    /// Sends half the units of our largest plain Planet to our weakest BigCannon. It needs both to
    /// exist and the source to hold at least 5 units.
    /// </summary>
    private ArrayList tryToSupportBigCannon(Fraction fr)
    {
        AiPlanet myPlanet = null;
        AiPlanet bigOne = null;
        foreach (System.Collections.DictionaryEntry entry in table)
        {
            AiPlanet planet = (AiPlanet)entry.Value;
            Planet p = planet.planetScript;
            if (p.fraction != fr)
            {
                continue;
            }
            if (p is BigCannon)
            {
                // The strict comparison keeps the first of several cannons with equal units.
                if (bigOne == null || planet.units < bigOne.units)
                {
                    bigOne = planet;
                    continue;
                }
            }
            // Exact type match, so subclasses of Planet are not chosen as the source.
            if (p.GetType() == typeof(Planet))
            {
                if (myPlanet == null || planet.units > myPlanet.units)
                {
                    myPlanet = planet;
                    continue;
                }

            }
        }
        if (myPlanet == null)
        {
            return null;
        }
        if (bigOne == null)
        {
            return null;
        }
        if (myPlanet.units < 5)
        {
            return null;
        }

        ArrayList ret = new ArrayList();
        // Integer halving: 11 units sends 5.
        int minusUnits = myPlanet.units / 2;
        Atack atack = new Atack(myPlanet, bigOne, minusUnits , minSpeed);
        ret.Add(atack);
        return ret;
    }

    /// <summary>
    /// Sends half of our strongest Landing's units at the other-fraction Defender or Defender2 that
    /// will be weakest once pending attacks land.
    /// </summary>
    private ArrayList atackDefenders(Fraction fraction)
    {
        int minUnits = 1000;

        AiPlanet defender = null;
        int maxDefenderUnits = 0;
        AiPlanet defenderOwner = null;
        foreach (System.Collections.DictionaryEntry entry in table)
        {
            AiPlanet planet = (AiPlanet)entry.Value;
            Planet p = planet.planetScript;
            if (p is Defender || p is Defender2)
            {
                // Ownership is checked on the cached snapshot; units are then taken from the
                // projection.
                if (planet.fraction != fraction)
                {
                    planet = planet.afterApplyAllAtacks();

                    // Starting at 1000 means a defender projected at 1000 units or more is never
                    // chosen.
                    if (planet.units < minUnits)
                    {
                        minUnits = planet.units;
                        defender = planet;
                        continue;
                    }
                }
            }
            if (p is Landing && planet.fraction == fraction)
            {
                if(maxDefenderUnits < planet.units){
                    maxDefenderUnits = planet.units;
                    defenderOwner = planet;
                }
            }
        }
        if(defender == null || defenderOwner == null){
            return null;
        }
        if(maxDefenderUnits < 5){
            return null;
        }
        ArrayList ret = new ArrayList();
        int minusUnits = maxDefenderUnits / 2;
        Atack atack = new Atack(defenderOwner, defender, minusUnits, minSpeed);
        ret.Add(atack);
        return ret;
    }

    /// <summary>
    /// Greedily picks attacks from our planets until the units sent reach toRich. The choice
    /// prefers the weakest offer by units per distance that can still cover what remains. Each used
    /// planet pays atackCost and shootCost per launch.
    /// </summary>
    private ArrayList planAtacksToDestroy(Fraction fraction, AiPlanet planetAfterAtacksEmulated, int atackCost, int shootCost, int toRich)
    {
        ArrayList offerings = new ArrayList();
        int averageUnitsQuantity = 0;
        foreach (System.Collections.DictionaryEntry entry in table)
        {
            AiPlanet planetRaw = (AiPlanet)entry.Value;
            AiPlanet planet = planetRaw;
            // Defenders, big cannons and PowerSource planets whose isLeach is false are not used
            // as sources.
            if (planet.planetScript is Defender || planet.planetScript is Defender2)
            {
                continue;
            }
            if (planet.planetScript is BigCannon)
            {
                continue;
            }
            if (planet.planetScript is PowerSource && !((Leech)planet.planetScript).isLeach)
            {
                continue;
            }
            if (planet.fraction != fraction || planetRaw.fraction != fraction)
            {
                continue;
            }
            Offering offer = new Offering();
            offer.offerent = planet;
            offer.units = planet.units;
            offer.distance = (planetAfterAtacksEmulated.planetScript.gameObject.transform.position - planet.planetScript.transform.position).magnitude;
            offer.score = offer.units / offer.distance;
            averageUnitsQuantity += offer.units;
            // Integer arithmetic: 30 units, atackCost 2 and shootCost 3 gives 28/2 - 3 = 11.
            offer.canOffer = (offer.units - atackCost) / 2 - shootCost;
            offerings.Add(offer);
        }
        offerings.Sort(oCom);
        // averageUnitsQuantity is the total of our units; if it is below half of the target's
        // units, nothing is planned.
        if (averageUnitsQuantity < planetAfterAtacksEmulated.units / 2)
        {
            return null;
        }
        ArrayList ret = new ArrayList();
        // i counts units planned so far, j the units still needed, and k the rounds used.
        for (int i = 0, j = toRich, k = 0; i < toRich; )
        {
            if (k > maxAtacks)
            {
                return null;
            }
            k++;
            Offering best = null;
            Offering bestBig = null;
            // The first offer in ascending score order is taken unconditionally. Later ones are
            // skipped if they offer 0 or are BigCannons; otherwise they become bestBig, and the
            // walk stops at the first one offering more than j.
            foreach (Offering offer in offerings)
            {

                if (best == null)
                {
                    best = offer;
                    bestBig = offer;
                }
                else
                {
                    if (offer.canOffer == 0)
                    {
                        continue;
                    }
                    if (offer.offerent.planetScript is BigCannon)
                    {
                        continue;
                    }
                    bestBig = offer;
                    if (offer.canOffer > j)
                    {
                        break;
                    }
                    best = offer;
                }
            }
            // Example: toRich 10 with offers of 4, 12 and 6 in score order. The walk takes 4
            // first, then reaches 12 > 10 and stops, so 12 is sent and the loop ends in one round.
            Offering offerToUse = bestBig;
            if (offerToUse == null)
            {
                return null;
            }
            Atack atackAction = new Atack(offerToUse.offerent, planetAfterAtacksEmulated, offerToUse.canOffer, minSpeed);
            i += offerToUse.canOffer;
            // The source loses the sent units plus both costs; its offer and score are then
            // recomputed for the next round.
            offerToUse.units = offerToUse.units  - offerToUse.canOffer - atackCost - shootCost;
            offerToUse.canOffer = (offerToUse.units - atackCost) / 2 - shootCost;
            offerToUse.score = offerToUse.units / offerToUse.distance;
            j = toRich - i;
			// Re-sorting is needed because the used offer's score has dropped.
			offerings.Sort(oCom);
			ret.Add(atackAction);
        }
        
        return ret;
    }

	/// <summary>
	/// Ascending by units-per-distance score.
	/// </summary>
	class OfferingComparer : IComparer {
		 #region IComparer Members
	    public int Compare(object x, object y)     {
	        Offering _x = (Offering)x;
	        Offering _y = (Offering)y;
	        if (_x.score < _y.score)
	        {
	            return -1;
	        }
	        else
	            if (_x.score == _y.score)
	            {
	                return 0;
	            }
	        return 1;
	    }
		#endregion
	};
	/// <summary>
	/// Ascending by score.
	/// </summary>
	class AiIncreaseScoreComparer : IComparer  {
    	#region IComparer Members
    	public AiIncreaseScoreComparer(){
    	}
	    public int Compare(object x, object y)    {
	        AiPlanet _x = (AiPlanet)x;
	        AiPlanet _y = (AiPlanet)y;
	        if (_x.score > _y.score)
	        {
	            return 1;
	        }
	        else
	            if (_x.score == _y.score)
	            {
	                return 0;
	            }
	        return -1;
	    }
		#endregion
	};
    AiIncreaseScoreComparer aiIncreaseScoreComparer = new AiIncreaseScoreComparer();
	
	/// <summary>
	/// Descending by score.
	/// </summary>
	class AiDecreaseScoreComparer : IComparer  {
    	#region IComparer Members
    	public AiDecreaseScoreComparer(){
    	}
	    public int Compare(object x, object y)    {
	        AiPlanet _x = (AiPlanet)x;
	        AiPlanet _y = (AiPlanet)y;
	        if (_x.score > _y.score)
	        {
	            return -1;
	        }
	        else
	            if (_x.score == _y.score)
	            {
	                return 0;
	            }
	        return 1;
	    }
		#endregion
	};
    AiDecreaseScoreComparer aiDecreaseScoreComparer = new AiDecreaseScoreComparer();
	

	 /// <summary>
	 /// One of our planets as a possible source: units left, units it can still give (canOffer),
	 /// distance to the target, and units/distance score.
	 /// </summary>
	 class Offering
    {
        public AiPlanet offerent;
        public int units;
        public int canOffer;
        public float distance;
        public float score;
    }
	OfferingComparer oCom = new OfferingComparer();	

	/// <summary>
	/// Needed units = (target units + 1 + growth during flight) × expectedDestruction, truncated
	/// with a floor of 1. For example, (20 + 1 + 4) × 0.8 = 20.
	/// </summary>
	private ArrayList planAtacksToDestroy(Fraction fraction, AiPlanet planetAfterAtacksEmulated, int atackCost,int flightCost, int shootCost, float expectedDestruction)
	{
		int expectedUnits = (int)((planetAfterAtacksEmulated.units + 1 + flightCost) * expectedDestruction);
		if(expectedUnits <= 0){
			expectedUnits = 1;
		}
		return planAtacksToDestroy(fraction, planetAfterAtacksEmulated, atackCost,shootCost, expectedUnits);
	}
	public int minAverageToBalance = 10;
	/// <summary>
	/// Reinforces our own planets when our average garrison is at least minAverageToBalance. It
	/// returns a plan for the first Defender2, or for the first BigCannon below average after
	/// projection, found in table order.
	/// </summary>
	private ArrayList balanceForces(Fraction fraction){
		ArrayList ret = new ArrayList();
		ArrayList planets = new ArrayList();
		int average = 0;
		int averageCount = 0;
		int minUnitsCount = 1000;
		AiPlanet minUnits = null;
		int maxUnitsCount = 0;
		foreach (System.Collections.DictionaryEntry entry in table)
		{
			AiPlanet planet = (AiPlanet) entry.Value;
			if (planet.fraction != fraction)
			{
				continue; 
			}
			
			planets.Add(planet);
			average+= planet.units;
			averageCount ++;
			if(planet.units < minUnitsCount){
				minUnitsCount = planet.units;
				minUnits = planet;
			}
			if(planet.units > maxUnitsCount){
				maxUnitsCount = planet.units;
			}
		}
		if(averageCount == 0){
			return null;
		}
		// Integer division: 3 planets holding 50 units average 16.
		average/=averageCount;
		if(average < minAverageToBalance){
			return null;
		}
		int atackCost = 0;			
		int powerFlight = averageShipShootHitUnits;
		foreach (AiPlanet planet in planets)
		{
            Planet p = planet.planetScript;
			if(p is Defender2){
                Defender2 defender2 = (Defender2)p;
				int maxCost = defender2.units + average/3;
				// Example: units 10, average 30 and reload 15 give 10 + 10 = 20, which is above
				// 15, so the target becomes 18.
				if(maxCost > defender2.unitsNumberToReload){
					maxCost = defender2.unitsNumberToReload + 3;
				}
				return planAtacksToDestroy(fraction, planet, atackCost, powerFlight, maxCost);
			}
			if(p is BigCannon){
				AiPlanet planetAfterAtacksEmulated = planet.afterApplyAllAtacks();
				// A shortfall of exactly 0 yields an empty, non-null list, so Update sends nothing
				// and tries no other strategy that round.
				int minus = average - planetAfterAtacksEmulated.units;
				if(minus < 0){
					continue;
				}
				return planAtacksToDestroy(fraction,planet,atackCost,powerFlight, minus);
			}
		}
		return null;
	}

	/// <summary>
	/// Combines the best target, a plan sized by the current multiplier, and the cost check. The
	/// multiplier is reset only when a plan passes.
	/// </summary>
	private ArrayList findBestAttack(Fraction fraction) {
		AiPlanet planet = findBestPlanetForAttack(fraction);
		if(planet == null)
		{
			return null;			
		}
		
		int aUnitCost = powerUps.getAtackCost(fraction);
		int pFCost = powerUps.howPlanetIncreases(planet.planetScript, averageFlightTime);
		int shipSUnits = averageShipShootHitUnits;
		ArrayList calculatedAtacks = planAtacksToDestroy(fraction, planet, aUnitCost,pFCost, shipSUnits, expectedOpponentDestruction);
		if(calculatedAtacks == null){
			return null;	
		}
		if(!checkIfAtackIsNotToExpensive(calculatedAtacks,fraction)){
			return null;
		}
		expectedOpponentDestruction = expectedOpponentDesctructionTemplate;
		return calculatedAtacks;
	}
	
	/// <summary>
	/// Totals units per fraction after pending and planned attacks. It rejects the plan if our
	/// total falls below cancelIfSmallerThanBest × the strongest other non-neutral fraction. It
	/// accepts only if our total exceeds cancelIfSmallerThanWorst × the weakest.
	/// </summary>
	public bool checkIfAtackIsNotToExpensive(ArrayList atack, Fraction fraction){
		if(atack == null){
			return false;	
		}
		Hashtable planetsByFraction = new Hashtable();
		// Every enum value is seeded with 0, so each lookup below unboxes a present entry.
		foreach (Fraction frac in System.Enum.GetValues(typeof (Fraction))){
			planetsByFraction.Add(frac,0);
		}

		foreach (System.Collections.DictionaryEntry entry in table){
			AiPlanet planet = (AiPlanet) entry.Value;
			int sum = (int)planetsByFraction[planet.fraction];
			sum += planet.units;
			planetsByFraction[planet.fraction] = sum;
			foreach(Atack a in planet.attacks){
				// Pending attacks are charged to the target's current owner, whatever their own
				// fraction.
				sum = (int)planetsByFraction[a.target.fraction];
				sum-= a.units;
				planetsByFraction[a.target.fraction] = sum;
			}
		}
		// A planned attack is charged to both the target's owner and the source's owner.
		foreach(Atack atack2 in atack){
				
				int sum = (int)planetsByFraction[atack2.target.fraction];
				sum-= atack2.units;
				planetsByFraction[atack2.target.fraction]=sum;
				sum = (int)planetsByFraction[atack2.source.fraction];
				sum-= atack2.units;
				planetsByFraction[atack2.source.fraction]=sum;
		}
		
		int own = 0;
		foreach (System.Collections.DictionaryEntry entry in planetsByFraction){
			
			Fraction f = (Fraction) entry.Key;
			if(f == fraction){
				own = (int)entry.Value;
				break;
			}
		}

		int max = 0;
		int min = 10000;
		foreach (System.Collections.DictionaryEntry entry in planetsByFraction){	
			Fraction f = (Fraction) entry.Key;
			if(f == fraction){
				continue;
			}
			if(f == Fraction.NEUTRAL){
				continue;
			}
			int ret = (int)entry.Value;
			if(max < ret){
				max = ret;
			}
			if(min > ret){
				min = ret;
			}
		}
		// If we hold more than ten times the strongest rival, later resets of the multiplier use
		// at least 1.2.
		if(own * 0.1f > max && expectedOpponentDesctructionTemplate < 1.2f){
			expectedOpponentDesctructionTemplate = 1.2f;
		}
		// Example with the defaults: own 100 and max 200 pass (100 ≥ 60); min 120 gives 72, and
		// 100 > 72 accepts.
		if(own < max*cancelIfSmallerThanBest){
			return false;
		}
		if(own > min*cancelIfSmallerThanWorst){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns the total units of attacks on the planet from fractions other than its cached owner.
	/// </summary>
	public int calculateAtackPower(GameObject planet){
		AiPlanet p = (AiPlanet) table[planet];
		// Hashtable returns null for an unregistered planet, which yields 20.
		if(p == null){
			return 20;
		}
		Fraction f = p.fraction;
		int ourSum = p.planetScript.units;
		int opponentSum = 0;
		foreach(Atack atack in p.attacks){
			if(atack.fraction == f){
				ourSum += atack.units;
			}else{
				opponentSum +=atack.units;
			}
		}
		return opponentSum;
	}
	
	    /// <summary>
	    /// Hashtable.Add throws if the same planet is registered twice.
	    /// </summary>
	    public void initializePlanet(GameObject planetGameObject)
		{
			AiPlanet planet = new AiPlanet(planetGameObject);
			planet.refreshState();
			table.Add(planetGameObject, planet);
        }
        
        /// <summary>
        /// The planet must already be registered, or the lookup is null and refreshState throws.
        /// </summary>
        public void updatePlanetAfterUnitsChange(GameObject planet)
		{
			AiPlanet planetContainer = (AiPlanet) table[planet];
			planetContainer.refreshState();
        }
        
        /// <summary>
        /// Refreshes the target, then forgets the ship's Atack in both shipAtacks and the target's
        /// list, so later projections don't count it twice.
        /// </summary>
        public void shipComes(GameObject ship,GameObject planetGameObject, int unitNumber, Fraction fraction)
		{
			AiPlanet target = (AiPlanet) table[planetGameObject];
			target.refreshState();
			Atack source = (Atack) shipAtacks[ship];
			shipAtacks.Remove(ship);
			target.shipComes(source, target, unitNumber, fraction);
			if(checkGameFinished())
			{
				handleFinish();
			}
        }
		
		public void handleFinish(){
			powerUps.finishGame(won);
		}
        
        /// <summary>
        /// The attack is removed from the list of the planet keyed by atackingObject.
        /// </summary>
        public void shipDestroyed(GameObject ship, GameObject atackingObject){
			AiPlanet target = (AiPlanet) table[atackingObject];
			Atack atack = (Atack) shipAtacks[ship];
			shipAtacks.Remove(ship);
			target.removeAtack(atack);
			if(checkGameFinished()){
				handleFinish();
			}
		}
        
        /// <summary>
        /// Keeps the recorded attack's size current so that projections use what is actually still
        /// flying; unknown ships are ignored.
        /// </summary>
        public void shipUnitsChanged(GameObject ship, int currentUnits)
		{
			Atack atack = (Atack) shipAtacks[ship];
			if(atack == null){
				return;
			}
			atack.units = currentUnits;
        }
		
		public bool checkIfWon(){
			return won;
		}
		/// <summary>
		/// Counts OWN, other non-neutral and neutral presence across planets and in-flight ships.
		/// </summary>
		public bool checkGameFinished(){
			if(finished){
				return false;
			}
			bool own = false;
			bool otherDetected = false;
			bool neutral = false;
			foreach (System.Collections.DictionaryEntry entry in table){
				AiPlanet p = (AiPlanet) entry.Value; 
				if(p.fraction == Fraction.OWN) {
					own = true;
					// Breaking early leaves neutral possibly unset, which is harmless: with both
					// own and another fraction present, none of the finish conditions can hold.
					if(otherDetected){break;}
				}else if(p.fraction !=  Fraction.NEUTRAL){
					otherDetected = true;
					if(own){ break;}
				}else{
					neutral = true;
				}
			}
			
			
			// In-flight ships count too, so a fraction whose planets are all lost stays alive
			// while its ships fly.
			foreach (System.Collections.DictionaryEntry entry in shipAtacks){
				Atack atack = (Atack) entry.Value;
				if(atack.fraction == Fraction.OWN){
					own = true;
					if(otherDetected){ break;}
				}else if(atack.fraction !=  Fraction.NEUTRAL){
					otherDetected = true;
					if(own){ break;}
				}
			}
			
			// Finished when OWN is gone, or OWN is alone and winAfterNeutralEliminate is off, or
			// OWN is alone with no neutral planets left.
			if(!own ||(own && !otherDetected && !winAfterNeutralEliminate)|| (winAfterNeutralEliminate && own && !otherDetected && !neutral)){
				finished = true;
			}
			
			// won is updated on every call, finished or not.
			if(own){
				won = true;
			}else{
				won = false;
			}
			
			return finished;
		}

		/// <summary>
		/// Refreshes both ends before building the Atack, so its fraction and distance reflect the
		/// moment of launch. Registering the same ship twice throws from Hashtable.Add.
		/// </summary>
		public void shipLaunched(GameObject sourcePlanet, GameObject targetPlanet, int unitNumber, float speed, GameObject ship)
		{
			AiPlanet source = (AiPlanet) table[sourcePlanet];
			source.refreshState();
			AiPlanet target = (AiPlanet) table[targetPlanet];
			target.refreshState();
			Atack atack = new Atack(source, target, unitNumber, speed);
			shipAtacks.Add(ship, atack);
			target.addAttack(atack);
        }
        

        public void planetUnitsChanged(GameObject planet)
		{
			AiPlanet p = (AiPlanet) table[planet];
			p.refreshState();
        }
}
