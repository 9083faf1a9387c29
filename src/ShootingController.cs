/*
 * Schedules periodic shooting for each registered cannonable. addCannonable builds a ShootTask
 * with a reload interval and range taken from power-ups, and queues it in a TimeTaskList that
 * Update drives with the game clock. When a task runs, it picks the nearest enemy in range, lets
 * power-ups fire at it, and requeues itself while it is still the task mapped to its source. The
 * same map of cannonables to tasks also serves as the list of possible targets. setPowerOps must
 * be called before any cannonable is added.
 */
using System.Collections;
using UnityEngine;

public class ShootingController : MonoBehaviour
{
    /// <summary>
    /// Keys are the registered cannonables; the map also serves as the target list, so an
    /// unregistered object can't be shot at.
    /// </summary>
    public Hashtable cannonableToShootTask = new Hashtable();


    public TimeTaskList tasks = new TimeTaskList();

    private ArrayList addingCannonableListeners = new ArrayList();
    private PowerUpsForces powerOps;
    private BattleSounds sounds;

    private void Awake()
    {
        sounds = (BattleSounds) FindObjectOfType(typeof (BattleSounds));
    }

    public void setPowerOps(PowerUpsForces pow)
    {
        powerOps = pow;
    }

    public void addCannonable(Cannonable cannonable)
    {
        var task = new ShootTask();
        task.source = cannonable;
        // Interval and range are read only once here, so updateCannonable must be called to pick
        // up changed power-ups.
        task.interval = powerOps.getReloadInterval(cannonable);
        task.sc = this;
        task.powShootDist = powerOps.getPoweredShootDistance(cannonable);
        // The first shot comes one interval after registration, not immediately.
        tasks.addTask(task, task.interval + Time.time);
        // Hashtable.Add throws on a duplicate key, so a cannonable that is already registered must
        // go through updateCannonable.
        cannonableToShootTask.Add(cannonable, task);
        foreach (AddingCannonableLinstener listener in addingCannonableListeners)
        {
            listener.cannonableAdded(cannonable);
        }
    }

    public void addAddingCannonableListener(AddingCannonableLinstener listener)
    {
        addingCannonableListeners.Add(listener);
    }

    public void updateCannonable(Cannonable can)
    {
        // Removing first drops the old task from both the map and the queue, so it can't requeue
        // itself, and the new task starts a fresh interval.
        removeCannonable(can);
        addCannonable(can);
    }

    public void removeCannonable(Cannonable can)
    {
        var task = (ShootTask) cannonableToShootTask[can];
        cannonableToShootTask.Remove(can);
        // Cannonables that were never added are ignored.
        if (task == null)
        {
            return;
        }
        tasks.removeTask(task);
    }

    private void fireShoot(Cannonable canonable, ShootTask task)
    {
        var target = findBestOpponent(canonable, task);
        if (target != null)
        {
            sounds.laserShoot();
            powerOps.fire(canonable, target);
        }
    }

    private Cannonable findBestOpponent(Cannonable atacker, ShootTask myTask)
    {
        // The starting distance is a large sentinel, so the range check does the real limiting.
        var dist = 1000000f;
        Cannonable target = null;
        var myV = atacker.getGameObject().transform.position;
        foreach (DictionaryEntry enrty in cannonableToShootTask)
        {
            var canonable = (Cannonable) enrty.Key;
            if (canonable.getFraction() == atacker.getFraction())
            {
                continue;
            }
            if (!powerOps.atackAllowed(atacker, canonable))
            {
                continue;
            }
            var otherV = canonable.getGameObject().transform.position;
            var dr = (otherV - myV).magnitude;
            if (dr > myTask.powShootDist)
            {
                continue;
            }
            // Strict less-than keeps the first target found among equal distances, which depends
            // on hashtable order.
            if (dr < dist)
            {
                target = canonable;
                dist = dr;
            }
        }
        return target;
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        tasks.onUpdate(Time.time);
    }

    /// <summary>
    /// Self-rescheduling task: after each run it queues itself again one interval later, while it
    /// is still the task registered for its source, so it keeps firing until removed or replaced.
    /// </summary>
    private class ShootTask : Runnable
    {
        public float interval;
        public Cannonable source;
        public ShootingController sc;
        public float powShootDist;

        public void run()
        {
            sc.fireShoot(source, this);
            // This reference check stops a removed or replaced task from rescheduling;
            // TimeTaskList has already dropped this task's entry, so adding it again does not
            // collide.
            if (sc.cannonableToShootTask[source] == this)
            {
                sc.tasks.addTask(this, interval + Time.time);
            }
        }
    }

    public interface AddingCannonableLinstener
    {
        void cannonableAdded(Cannonable cannonable);
    }
}
