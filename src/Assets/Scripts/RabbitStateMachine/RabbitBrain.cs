/*
 * Runs a rabbit's behaviour as a per-frame state machine. From Idle it picks at random between
 * walking to a task from RabbitTaskManager, walking to a random floor point and sitting for a
 * random time. Each of these returns to Idle when done. OnPickUp and OnDrop let the player carry
 * the rabbit, stopping any task. TaskPoints and MagicHat move it through SetRabbitTaskPoint and
 * SetRabbitTransform. RabbitMovement supplies navigation.
 */
using RabbitGame.Core;
using RabbitGame.Core.Interact;
using RabbitGame.Interfaces;
using UnityEngine;

public class RabbitBrain : MonoBehaviour, IDraggable
{
    public enum RabbitState
    {
        Idle,
        Walking,
        WalkingForTask,
        DoingTask,
        Carried,
        WalkingToPoint,
        Sitting
    }

    [SerializeField] private RabbitMovement _mover;
    [SerializeField] private Vector2 sitTime = new Vector2(5, 10);
    /// <summary>
    /// Screen-space depth recorded at pickup, so the carried rabbit keeps the same distance from
    /// the camera.
    /// </summary>
    private float zOffset;

    private float currentSitInterval;
    private float currentSitTimer;
    private TaskPoint goToTask;
    /// <summary>
    /// Set when a task starts. OnDrop and SetRabbitTransform stop it and clear it.
    /// </summary>
    public TaskPoint currentTask = null;
    private Vector3 currentTargetPoint = Vector3.zero;

    public RabbitState State;

    public void OnPickUp()
    {
        State = RabbitState.Carried;
        _mover.OffAgent();
        if (currentTask != null)
        {
            currentTask.StopTask(this);
        }

        // Drops any task the rabbit was walking toward, so it won't be started when the rabbit is
        // released.
        goToTask = null;


        zOffset = Camera.main.WorldToScreenPoint(transform.position).z;
    }

    private void Update()
    {
        if (State == RabbitState.Carried)
        {
            Vector3 mouseScreenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, zOffset);
            transform.position = Camera.main.ScreenToWorldPoint(mouseScreenPos);
        }
        if (State == RabbitState.Idle)
        {
            // The integer overload returns 0, 1 or 2, so each choice has a one-in-three chance.
            // Sitting, like reaching a point or task, later returns to Idle, where the next roll
            // happens.
            var randState = Random.Range(0, 3);
            if(randState == 0)
                GetRandomTask();
            else if(randState == 1)
                GetRandomPointToMove();
            else
                SimpleSitting();
        }
        if(State == RabbitState.WalkingForTask)
        {
            // Distance is measured on the X and Z plane only, so height differences don't prevent
            // arrival.
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z),
                    new Vector2(goToTask.transform.position.x, goToTask.transform.position.z)) <= 1.5f)
            {
                if (goToTask.IsAvailable())
                {
                    // StartTask runs before currentTask is assigned.
                    goToTask.StartTask(this);
                    currentTask = goToTask;
                }
                else
                {
                    // When the task became busy on the way, the rabbit rolls a new choice next
                    // frame.
                    State = RabbitState.Idle;
                }
               

            }
        }
        if (State == RabbitState.WalkingToPoint)
        {
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z),
                    new Vector2(currentTargetPoint.x, currentTargetPoint.z)) <= 1.5f)
            {
                State = RabbitState.Idle;
            }
        }
        if (State == RabbitState.Sitting)
        {
            currentSitTimer += Time.deltaTime;
            if (currentSitTimer > currentSitInterval)
            {
                State = RabbitState.Idle;
                currentSitTimer = 0;
            }
        }
    }

    private void GetRandomTask()
    {
        var task = RabbitTaskManager.Instance.GetRandomTask();
        if (task == null)
            return;
        Debug.Log("Заяц выбрал себе задание");
        State = RabbitState.WalkingForTask;
        _mover.GoTo(task.transform.position);
        goToTask = task;
    }

    private void GetRandomPointToMove()
    {
        // With integer arguments, Random.Range gives whole numbers that exclude the upper bound: X
        // from -40 to 12 and Z from 3 to 9.
        float randomX = Random.Range(-40, 13);
        float randomZ = Random.Range(3, 10);
        var newPoint = new Vector3(randomX, 0, randomZ);
        _mover.GoTo(newPoint);
        currentTargetPoint = newPoint;
        State = RabbitState.WalkingToPoint;
    }

    private void SimpleSitting()
    {
        State = RabbitState.Sitting;
        // The float overload includes both bounds, so with the defaults the rabbit sits 5 to 10
        // seconds.
        currentSitInterval = Random.Range(sitTime.x, sitTime.y);
    }

    public void OnDrop()
    {
        Debug.Log("Положили зайца");
        if (State == RabbitState.Carried)
        {
            // Height is forced to 0 so that the agent is re-enabled on the floor plane rather than
            // at the carried height.
            var currPos = new Vector3(transform.position.x, 0, transform.position.z);
            transform.position = currPos;
            State = RabbitState.Idle;
            _mover.OnAgent(currPos);
            if (currentTask != null)
            {
                currentTask.StopTask(this);
                currentTask = null;
            }
        }
    }

    public void SetRabbitTaskPoint(Transform point)
    {
        _mover.OffAgent();
        transform.position = point.position;
    }

    public void SetRabbitTransform(Transform targetTransform, bool isIdle = true)
    {
        // When isIdle is false, this method changes nothing.
        if (isIdle)
        {
            transform.position = targetTransform.position;
            State = RabbitState.Idle;
        _mover.OnAgent(targetTransform.position);
            if (currentTask != null)
            {
                currentTask.StopTask(this);
                currentTask = null;
            }
        }
    }
    
}
