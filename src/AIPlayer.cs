/*
 * Drives one computer-controlled player every frame. Update sends types 0 and 1 to keeper
 * behaviour and types 2 and 4 to 9 to chaser behaviour. Any other type only toggles the visibility
 * of players 1, 9 and 10 once after the match starts. Instances coordinate through shared state on
 * the main class: main.index holds the type of the ball holder and is -1 while the ball is loose,
 * main.players lists every player, and main.position supplies positionNum. The two static
 * thrown-ball flags here are shared as well. Collisions start coroutines that hand possession
 * over, and the throw coroutines release the ball after a 1.3 s wind-up. dontCatch plus the
 * stopwatch then blocks an immediate recatch. Even types form one side and odd types the other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Diagnostics;

public class AIPlayer : MonoBehaviour, IPlayer
{
    //variables to hold target transform pos
    private Vector3 myTargetLocation;
    /// <summary>
    /// Rotation target that chaserAction slerps toward. It is ignored while rotationSpeed is -1,
    /// because the player then snaps to the goal with LookAt instead.
    /// </summary>
    private Vector3 myLookAtPos;

    /// <summary>
    /// heldBall is the ball shown in the hand and thrownBall is the free physics ball. Every catch,
    /// throw and reset turns one off when it turns the other on.
    /// </summary>
    public GameObject heldBall;
    public GameObject thrownBall;
    /// <summary>
    /// Blocks catching and tackling while true and lowers chaserSpeed by 10 through setSpeed.
    /// Keepers clear it after 1000 ms on the stopwatch; chasers clear it after 2000 ms.
    /// </summary>
    private bool dontCatch;
    /// <summary>
    /// Spots the scorer runs to before shooting: odd types use myScoringPos and even types use
    /// otherScoringPos. readyToScore requires the scorer to be within 20 units of its spot.
    /// </summary>
    private Vector3 myScoringPos = new Vector3(-123f, 289f, 32f);
    private Vector3 otherScoringPos = new Vector3(21f, 289f, 39f);
    /// <summary>
    /// Set when an even-type scorer shoots, which makes keeper type 1 follow the thrown ball. Every
    /// catch clears it. MyTeamThrewBall does the same for odd-type shots and keeper type 0.
    /// </summary>
    public static bool OtherTeamThrewBall = false;
    /// <summary>
    /// Role number. It is compared against main.index and skipped in the main.players loops, so it
    /// also serves as this player's slot in that array.
    /// </summary>
    public int type;

    Vector3 spawnPoint;
    Quaternion spawnRotation;
    /// <summary>
    /// Working speed. setSpeed keeps it at either constantSpeed or constantSpeed minus 10.
    /// </summary>
    float chaserSpeed;
    public float constantSpeed;

    Vector3 targetSpawnPosition;
    private System.Random rand = new System.Random();

    /// <summary>
    /// One stopwatch shared by the keeper's hold delay, the dontCatch expiry and tackle handling. A
    /// reset for one of these purposes also restarts the others.
    /// </summary>
    Stopwatch timer = Stopwatch.StartNew();

    bool scorerIsLookingAtGoal;
    /// <summary>
    /// Lets a keeper restart the stopwatch exactly once when it gains the ball. keeperThrow sets it
    /// back to true.
    /// </summary>
    bool startTimer = true;
    /// <summary>
    /// True for 1.3 + 1.95 = 3.25 s from the start of any throw coroutine. While true, no new throw
    /// or shot begins.
    /// </summary>
    bool throwingAnimationGoing;
    /// <summary>
    /// True until a chaser of type 2, 5, 6 or 7 reaches its start point. Types 4 and 9 skip this
    /// phase.
    /// </summary>
    bool setUp = true;
    
    float keeperSpeed = 20f;
    /// <summary>
    /// Slerp factor for chaser turning. The value -1 is a flag that makes the player face the goal
    /// directly.
    /// </summary>
    float rotationSpeed = 5f;
    /// <summary>
    /// Makes the visibility setup in Update run once after the start. startOver sets it again.
    /// </summary>
    private bool startJustNow = true;
    public static bool MyTeamThrewBall = false;

    void Start()
    {
        // Type 9 starts hidden. The spawn pose is cached so the keeper can return to it and
        // startOver can restore it.
        if(type == 9) {
            setVisible(false);
        }
        setLight(false);
        chaserSpeed = constantSpeed;
        spawnPoint = transform.position;
        spawnRotation = transform.rotation;
        heldBall.SetActive(false);
        dontCatch = false;
        // Starting wander target. Types that have no branch in getNewLocation get Vector3.zero.
        myTargetLocation = getNewLocation();
    }

    void Update()
    {
        // Highlighting and speed are updated every frame, even before main.start.
        setLight();
        setSpeed();
        if (main.start)
        {
            if (type == 1 || type == 0)
            {
                if(type == 1) {
                    // On the first started frame, keeper type 1 hides when positionNum is 2 and
                    // shows otherwise. This matches personHoldingQuaffleIsKeeper, which counts
                    // type 3 as a keeper when positionNum is 2.
                    if(startJustNow && main.position.GetComponent<position>().positionNum == 2) {
                        setVisible(false);
                        startJustNow = false;
                    } else if (startJustNow && main.position.GetComponent<position>().positionNum != 2) {
                        setVisible(true);
                        startJustNow = false;
                    }
                }
               
                keeperAction();
                
            }
            else if(type > 1 && type < 10 && type != 3)
            {
                chaserAction();
            }
            else {
                // With positionNum 0, player 10 hides and 9 shows; with positionNum 2, player 1
                // hides and 9 shows. For any other positionNum, startJustNow stays true and the
                // check repeats every frame.
                if(main.position.GetComponent<position>().positionNum == 0 && startJustNow) {
                    startJustNow = false;
                    main.players[10].setVisible(false);
                    main.players[9].setVisible(true); 
                } else if (main.position.GetComponent<position>().positionNum == 2 && startJustNow) {
                    startJustNow = false;
                    main.players[1].setVisible(false);
                    main.players[9].setVisible(true); 
                }
            }
        }
    }

    //function for the keepers
    private void keeperAction()
    {
        // While holding the ball, the keeper hides the free ball, returns to its spawn pose, and
        // throws once it has held for over 1000 ms and sits within 2 units and 1 degree of that
        // pose.
        if (main.index == type)
        {
            
            thrownBall.SetActive(false);
            // Runs on the first frame of holding, so the 1000 ms delay counts from the moment of
            // possession.
            if (startTimer)
            {
                timer.Reset();
                timer.Start();
                startTimer = false;
            }

            transform.position = Vector3.MoveTowards(transform.position, spawnPoint, keeperSpeed * Time.deltaTime);
            // The step is 10 degrees per frame and is not scaled by Time.deltaTime.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, spawnRotation, 10f);
            // throwingAnimationGoing stops a second coroutine starting during the wind-up. After
            // 1.3 s keeperThrow sets main.index to -1, and this branch is left.
            if (Vector3.Distance(transform.position, spawnPoint) < 2f && Quaternion.Angle(transform.rotation, spawnRotation) < 1f && timer.ElapsedMilliseconds > 1000 && !throwingAnimationGoing)
            {
                StartCoroutine(keeperThrow());
            }
        }
        else
        {
            Vector3 myGoalPos = main.myGoal1Pos;
            float yPos = 0f;
            float zPos = 0f;
            // After the opposing side shoots, the keeper slides in y and z toward the ball at 1.5
            // times keeperSpeed, keeping its own x. The general move further down also runs in the
            // same frame.
            if((type == 1 && OtherTeamThrewBall) || (type == 0 && MyTeamThrewBall)) {
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, thrownBall.transform.position.y, thrownBall.transform.position.z), keeperSpeed*1.5f * Time.deltaTime);
                transform.LookAt(thrownBall.transform);
            }
            // The target lies past the holder, on the far side from goal 1, by half their gap. For
            // example, holder y 290 and goal y 280 give 290 + (290 − 280) / 2 = 295. Both keepers
            // measure from main.myGoal1Pos.
            if (main.index != -1)
            {
                transform.LookAt(main.getPlayerHoldingQuaffle().getTransform());
                yPos = main.getPlayerHoldingQuaffle().getTransform().position.y + (main.getPlayerHoldingQuaffle().getTransform().position.y - myGoalPos.y) / 2f;
                zPos = main.getPlayerHoldingQuaffle().getTransform().position.z + (main.getPlayerHoldingQuaffle().getTransform().position.z - myGoalPos.z) / 2f;
            }
            else
            {
                // With the ball loose the keeper holds its place.
                yPos = transform.position.y;
                zPos = transform.position.z;
            }



            // These checks read the keeper's current position, not yPos and zPos. A target outside
            // the 25 to 55 z band or the 280 to 300 y band is replaced only once the keeper itself
            // has crossed that edge. For example, a current z of 20 forces zPos to 25.
            if (transform.position.z < 25f)
            {
                zPos = 25f;
            }

            if (transform.position.z > 55f)
            {
                zPos = 55f;
            }

            if (transform.position.y < 280f)
            {
                yPos = 280f;
            }

            if (transform.position.y > 300f)
            {
                yPos = 300f;
            }

            
            // Moves at a fixed 10 units per second, in y and z only.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, yPos, zPos), 10f * Time.deltaTime);

            // Keepers free the catch block after 1000 ms, half the chaser delay.
            if (timer.ElapsedMilliseconds > 1000)
            {
                dontCatch = false;
            }

            
            // A loose ball is chased in all three axes once it passes x 43 for type 1, or x −145
            // for type 0.
            if (type == 1 && thrownBall.transform.position.x > 43f && main.index == -1)
            {
                transform.position = Vector3.MoveTowards(transform.position, thrownBall.transform.position, keeperSpeed * Time.deltaTime);
                transform.LookAt(thrownBall.transform);
            }

            if (type == 0 && thrownBall.transform.position.x < -145f && main.index == -1)
            {

                transform.position = Vector3.MoveTowards(transform.position, thrownBall.transform.position, keeperSpeed * Time.deltaTime);

                transform.LookAt(thrownBall.transform);
            }

        }


    }

    //for the chasers to run to a specific position
    void chaserAction()
    {
        // Types other than 4 and 9 first walk to a fixed start point. Normal behaviour begins only
        // after moveToStartPos clears setUp.
        if (setUp && type != 4 && type != 9)
        {
            moveToStartPos();
        }
        else
        {
            if (timer.ElapsedMilliseconds > 2000 && dontCatch)
            {
                dontCatch = false;
            }

            // MoveTowards lands exactly on its target when the remaining distance is within one
            // step, so this exact comparison does fire and picks a new wander point.
            if (transform.position == myTargetLocation)
            {
                myTargetLocation = getNewLocation();
            }

            // With the ball loose, only the teammate strictly nearest to the free ball runs for
            // it.
            if (main.index == -1 && myDistanceClosest(0))
            {
                myTargetLocation = thrownBall.transform.position;
                myLookAtPos = myTargetLocation;
            }

            // Presses an opposing holder whose position falls inside this player's x band, unless
            // that holder counts as a keeper.
            if (main.index != -1 && !ballHeldByMyTeam() && inMyRange(main.getPlayerHoldingQuaffle().getTransform().position) && !personHoldingQuaffleIsKeeper())
            {
                myTargetLocation = main.getPlayerHoldingQuaffle().getTransform().position;
                myLookAtPos = myTargetLocation;
            }

            // Computed every frame, because the snap-to-goal rotation below uses it even when this
            // player is not the scorer.
            Vector3 targetGoalPos = getBestGoal();

            if (ballHeldByMyTeam() && main.index == type)
            {
                if (isScorer())
                {
                    // The -1 flag makes the rotation block below call LookAt and set
                    // scorerIsLookingAtGoal. readyToScore needs that flag, so the scorer faces the
                    // goal for at least one frame before shooting.
                    rotationSpeed = -1f;
                    if (!readyToScore(targetGoalPos))
                    {
                        myTargetLocation = (type % 2 == 0 ? otherScoringPos : myScoringPos);
                        myLookAtPos = targetGoalPos;
                    }
                    else
                    {
                        // The flag is raised before the wind-up, so the defending keeper starts
                        // tracking during those 1.3 s. StartCoroutine runs up to its first yield
                        // at once, so throwingAnimationGoing is already true on the next frame.
                        // This prevents a second shot.
                        if (type % 2 == 0)
                        {
                            OtherTeamThrewBall = true;
                        }
                        else {
                            MyTeamThrewBall = true;
                        }
                        StartCoroutine(throwBallToGoal(targetGoalPos));
                    }
                }
                else if (!isScorer())
                {
                    // Non-scorers pass along the fixed chain in getTargetPlayer, walking toward
                    // the receiver until readyToThrow holds.
                    Transform passTarget = getTargetPlayer();
                    Vector3 passTargetPosition = passTarget.position;
                    if (!readyToThrow(passTargetPosition))
                    {
                        myTargetLocation = passTargetPosition;
                        myLookAtPos = myTargetLocation;
                    }
                    else
                    {
                        StartCoroutine(throwBallToPlayer(passTarget));
                        
                    }
                }
            }

            float speed = chaserSpeed;

            // The holder moves 5 units per second faster than its base speed.
            if(type == main.index) {
                speed += 5f;
            }

            transform.position = Vector3.MoveTowards(transform.position, myTargetLocation, speed * Time.deltaTime);
            Quaternion rotationGoal = Quaternion.LookRotation((myLookAtPos - transform.position).normalized);
            if (rotationSpeed == -1f)
            {
                transform.LookAt(targetGoalPos);
                scorerIsLookingAtGoal = true;
            }
            else
            {
                // Turns gradually. Larger rotationSpeed or frame time turns faster.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotationGoal, Time.deltaTime * rotationSpeed);
            }

        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Even types use otherTeamCollision, which handles both catches and tackles. Odd types use
        // myTeamCollision, which handles only loose-ball catches.
        if (type % 2 == 0)
        {
            StartCoroutine(otherTeamCollision(collision));
        }
        else
        {
            StartCoroutine(myTeamCollision(collision));
        }
    }

    private IEnumerator myTeamCollision(Collision collision)
    {
        // Catches only a loose ball, and only while not blocked.
        if (collision.transform.tag == "Pick up" && !dontCatch && main.index == -1)
        {
            // Blocks nearby opponents (even slots other than 3) within 30 units, so they cannot
            // snatch the same ball.
            for (int i = 0; i < main.players.Length; i++)
            {
                if (i != 3 && i != type && i % 2 == 0 && Vector3.Distance(transform.position, main.players[i].getTransform().position) < 30f)
                {
                    main.players[i].dontCatchNow();
                }
            }
            OtherTeamThrewBall = false;
            MyTeamThrewBall = false;
            transform.GetComponent<Animator>().SetTrigger("Catch");
            thrownBall.SetActive(false);

            // Possession is recorded 0.5 s after contact, which leaves time for the catch
            // animation. main.index stays −1 during that wait.
            yield return new WaitForSeconds(0.5f);

            main.index = type;
            heldBall.SetActive(true);
            thrownBall.SetActive(false);
            transform.GetComponent<Animator>().SetBool("HoldQuaffle", true);
        }
    }

    private IEnumerator otherTeamCollision(Collision collision)
    {
        // Either a loose-ball pickup, as in myTeamCollision, or contact with a Player while
        // someone holds the ball. In the second case, either the contact is the holder or this
        // player is the holder; this player must not be blocked, and the holder must not count as
        // a keeper.
        if ((collision.transform.tag == "Pick up" && !dontCatch && (main.index == -1)) || 
            (collision.transform.tag == "Player" && main.getPlayerHoldingQuaffle() != null && (collision.transform == main.getPlayerHoldingQuaffle().getTransform() || type == main.index) && (!dontCatch) && !personHoldingQuaffleIsKeeper()))
        {
            // Scoring state and the wander target are reset on every path that follows.
            rotationSpeed = 5f;
            scorerIsLookingAtGoal = false;
            myTargetLocation = getNewLocation();

            if (collision.transform.tag == "Player")
            {
                // With positionNum 0 and a type 3 contact, the tackle code is skipped. Execution
                // then falls through to the catch sequence below, which makes this player the
                // holder.
                if (main.position.GetComponent<position>().positionNum != 0 || main.getPlayer(collision.transform).getMyType() != 3)
                {
                    // This player holds the ball and loses it to the player it touched. Type 0 is
                    // excluded.
                    if (type == main.index && type != 0)
                    {
                        transform.GetComponent<Animator>().SetTrigger("StopThrow");
                        IPlayer playerTakingBall = main.getPlayer(collision.transform);
                        transform.GetComponent<Animator>().SetBool("HoldQuaffle", false);
                        playerTakingBall.getTransform().GetComponent<Animator>().SetBool("HoldQuaffle", true);
                        // Reads the taker's block flag. For type 3, the cast depends on
                        // main.inVrMode. Takers outside types 2 to 9 keep false.
                        bool ballDontCatch = false;
                        if (playerTakingBall.getMyType() > 1 && playerTakingBall.getMyType() < 10)
                        {
                            if (playerTakingBall.getMyType() == 3)
                            {
                                if (main.inVrMode == true)
                                {
                                    ballDontCatch = (playerTakingBall as controller).dontCatch;
                                }
                                else
                                {
                                    ballDontCatch = (playerTakingBall as controllerPhone).dontCatch;
                                }
                            }
                            else
                            {
                                ballDontCatch = (playerTakingBall as AIPlayer).dontCatch;
                                (playerTakingBall as AIPlayer).rotationSpeed = 5f;
                                (playerTakingBall as AIPlayer).scorerIsLookingAtGoal = false;
                            }
                        }
                        // The transfer happens only if the taker is not blocked. Both sides are
                        // then blocked, so neither can take the ball straight back.
                        if (ballDontCatch == false)
                        {
                            heldBall.SetActive(false);
                            playerTakingBall.dontCatchNow();
                            dontCatchNow();
                            if (playerTakingBall.getMyType() == 3)
                            {
                                // Against a type 3 taker, this AI is moved 20 units behind the
                                // taker's facing direction instead of playing the hit sound.
                                transform.position = playerTakingBall.getTransform().position + playerTakingBall.getTransform().forward * -20;
                            } else {
                                playHit();
                            }
                            playerTakingBall.setHeldBall(true);
                            main.index = playerTakingBall.getMyType();
                        }

                    }
                    else if (type != main.index)
                    {
                        // This player takes the ball from the holder. A type 1 holder never loses
                        // it this way.
                        IPlayer playerGivingUpBall = main.getPlayerHoldingQuaffle();

                        playerGivingUpBall.getTransform().GetComponent<Animator>().SetTrigger("StopThrow");

                        if (playerGivingUpBall.getMyType() != 1)
                        {
                            main.getPlayerHoldingQuaffle().setHeldBall(false);
                            main.getPlayerHoldingQuaffle().dontCatchNow();
                            main.getPlayerHoldingQuaffle().playHit();
                            
                            timer.Reset();
                            timer.Start();
                            main.index = type;
                            heldBall.SetActive(true);
                            thrownBall.SetActive(false);
                            transform.GetComponent<Animator>().SetBool("HoldQuaffle", true);
                            playerGivingUpBall.getTransform().GetComponent<Animator>().SetBool("HoldQuaffle", false);
                            // A robbed scorer drops its lock on the goal.
                            if (playerGivingUpBall is AIPlayer)
                            {
                                (playerGivingUpBall as AIPlayer).rotationSpeed = 5f;
                                (playerGivingUpBall as AIPlayer).scorerIsLookingAtGoal = false;
                            }
                        }
                        
                    }
                    // Ends the coroutine, so the loose-ball catch below never runs after a Player
                    // contact has been handled.
                    yield break;
                }
            }
            
        
            // Same as the other team's catch, but here the blocked players are odd-slot opponents
            // other than slot 3.
            for(int i = 0; i < main.players.Length; i ++) {
                if (i != 3 && i != type && i % 2 == 1 && Vector3.Distance(transform.position, main.players[i].getTransform().position) < 30f)
                {
                    main.players[i].dontCatchNow();
                }
            }
            
            OtherTeamThrewBall = false;
            MyTeamThrewBall = false;
            transform.GetComponent<Animator>().SetTrigger("Catch");
            thrownBall.SetActive(false);

            yield return new WaitForSeconds(0.5f);

            main.index = type;
            heldBall.SetActive(true);
            thrownBall.SetActive(false);
            transform.GetComponent<Animator>().SetBool("HoldQuaffle", true);
        }
    }

    public Transform getTransform() {
        return transform;
    }

    public void setHeldBall(bool active)
    {
        heldBall.SetActive(active);
    }

    /// <summary>
    /// Returns true unless some other player with a larger x stands within 20 units. For example, a
    /// player at x 10 and distance 15 makes it false.
    /// </summary>
    public bool distanceAway()
    {
        bool closer = true;
        for (int i = 0; i < main.players.Length; i++)
        {
            if (i != type && main.players[i] != null)
            {
                if (transform.position.x < main.players[i].getTransform().position.x && Vector3.Distance(transform.position, main.players[i].getTransform().position) < 20f)
                {
                    closer = false;
                }
            }

        }
        return closer;
    }

    //Orignal function for seeing if this player is closest to the given object
    public bool myDistanceClosest(int toWhat)
    {
        // Even types ignore toWhat and always measure to the free ball.
        if (type % 2 == 0)
        {
            return otherTeamDistanceClosest();
        }
        else
        {
            return myTeamDistanceClosest(toWhat);
        }
    }
    /// <summary>
    /// With toWhat 0 it measures to the free ball; any other value measures to the current holder,
    /// which must exist. The chaser trio is slots 3, 5 and 7 when positionNum is 1, and slots 9, 5
    /// and 7 otherwise.
    /// </summary>
    public bool myTeamDistanceClosest(int toWhat)
    {
        Vector3 checkObjectPos;
        if (toWhat == 0)
        {
            checkObjectPos = thrownBall.transform.position;
        }
        else
        {
            checkObjectPos = main.getPlayerHoldingQuaffle().getTransform().position;
        }
        if (main.position.GetComponent<position>().positionNum == 1)
        {
            float chaser1Distance = Vector3.Distance(checkObjectPos, main.players[3].getTransform().position);
            float chaser2Distance = Vector3.Distance(checkObjectPos, main.players[5].getTransform().position);
            float chaser3Distance = Vector3.Distance(checkObjectPos, main.players[7].getTransform().position);

            // All comparisons are strict, so when two chasers are equally near, neither returns
            // true.
            if (type == 3 && chaser1Distance < chaser2Distance && chaser1Distance < chaser3Distance)
            {
                return true;
            }

            if (type == 5 && chaser2Distance < chaser1Distance && chaser2Distance < chaser3Distance)
            {
                return true;
            }

            if (type == 7 && chaser3Distance < chaser1Distance && chaser3Distance < chaser2Distance)
            {
                return true;
            }

            return false;
           
        }
        else
        {
            float chaser1Distance = Vector3.Distance(checkObjectPos, main.players[9].getTransform().position);
            float chaser2Distance = Vector3.Distance(checkObjectPos, main.players[5].getTransform().position);
            float chaser3Distance = Vector3.Distance(checkObjectPos, main.players[7].getTransform().position);

            if (type == 9 && chaser1Distance < chaser2Distance && chaser1Distance < chaser3Distance)
            {
                return true;
            }

            if (type == 5 && chaser2Distance < chaser1Distance && chaser2Distance < chaser3Distance)
            {
                return true;
            }

            if (type == 7 && chaser3Distance < chaser1Distance && chaser3Distance < chaser2Distance)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Same test for slots 2, 4 and 6 against the free ball. A tie returns false for everyone.
    /// </summary>
    public bool otherTeamDistanceClosest()
    {
        float chaser1Distance = Vector3.Distance(thrownBall.transform.position, main.players[2].getTransform().position);
        float chaser2Distance = Vector3.Distance(thrownBall.transform.position, main.players[4].getTransform().position);
        float chaser3Distance = Vector3.Distance(thrownBall.transform.position, main.players[6].getTransform().position);

        if (type == 2 && chaser1Distance < chaser2Distance && chaser1Distance < chaser3Distance)
        {
            return true;
        }

        if (type == 4 && chaser2Distance < chaser1Distance && chaser2Distance < chaser3Distance)
        {
            return true;
        }

        if (type == 6 && chaser3Distance < chaser1Distance && chaser3Distance < chaser2Distance)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Picks the goal farthest from the defending keeper. Odd types measure the other goals from
    /// players[0]. Even types measure their own goals from players[3] when positionNum is 2, and
    /// from players[1] otherwise.
    /// </summary>
    private Vector3 getBestGoal() {
        Vector3 keeperPos;

        if (main.position.GetComponent<position>().positionNum == 2)
        {
            keeperPos = main.players[3].getTransform().position;
        }
        else
        {
            keeperPos = main.players[1].getTransform().position;
        }
        float goal1Distance;
        float goal2Distance;
        float goal3Distance;
        if (type % 2 == 1)
        {
            goal1Distance = Vector3.Distance(main.otherGoal1Pos, main.players[0].getTransform().position);
            goal2Distance = Vector3.Distance(main.otherGoal2Pos, main.players[0].getTransform().position);
            goal3Distance = Vector3.Distance(main.otherGoal3Pos, main.players[0].getTransform().position);
        }
        else
        {
            goal1Distance = Vector3.Distance(main.myGoal1Pos, keeperPos);
            goal2Distance = Vector3.Distance(main.myGoal2Pos, keeperPos);
            goal3Distance = Vector3.Distance(main.myGoal3Pos, keeperPos);
        }


        // Ties fall to goal 3. For example, distances 10, 30 and 30 fail both strict tests and
        // return goal 3.
        if (goal1Distance > goal2Distance && goal1Distance > goal3Distance)
        {
            return (type % 2 == 1 ? main.otherGoal1Pos : main.myGoal1Pos);
        }
        else if (goal2Distance > goal1Distance && goal2Distance > goal3Distance)
        {
            return (type % 2 == 1 ? main.otherGoal2Pos : main.myGoal2Pos);
        }
        else {
            return (type % 2 == 1 ? main.otherGoal3Pos : main.myGoal3Pos);
        }
    }

    public int getMyType()
    {
        return type;
    }

    /// <summary>
    /// Restores the spawn pose, shows the free ball and re-arms the visibility setup in Update.
    /// main.index and the static flags are left unchanged.
    /// </summary>
    public void startOver()
    {
        if (type == 9)
        {
            setVisible(false);
        }
        else
        {
            setVisible(true);
        }
        transform.position = spawnPoint;
        transform.rotation = spawnRotation;
        heldBall.SetActive(false);
        thrownBall.SetActive(true);
        startJustNow = true;
    }

    /// <summary>
    /// Returns whichever of slots 3 and 7 has the larger x. On a tie, slot 3 is returned.
    /// </summary>
    public Transform getMostForwardPlayer()
    {
        if (main.players[3].getTransform().position.x < main.players[7].getTransform().position.x)
        {
            return main.players[7].getTransform();
        }
        return main.players[3].getTransform();
    }

    //for the player so the ball does not get caught by the same person
    public void dontCatchNow()
    {
        // Restarts the shared stopwatch. Chasers are then blocked for 2000 ms and keepers for 1000
        // ms.
        dontCatch = true;
        timer.Reset();
        timer.Start();
    }

    public void playHit()
    {
        // Plays the second AudioSource. keeperThrow plays the one that GetComponent returns.
        transform.GetComponents<AudioSource>()[1].Play();
    }

    //this handles the outline for the players
    private void setLight(bool status)
    {
        // Odd types use outline colour slot 2, even types slot 1. After the start, each side also
        // writes its team colour into the matching slot of the OutlineEffect on the first child of
        // "Player".
        int outlineNum;
        if (type % 2 == 1)
        {
            if (main.start)
            {
                GameObject.Find("Player").transform.GetChild(0).GetComponent<cakeslice.OutlineEffect>().lineColor2 = main.myTeamColor;
            }
            outlineNum = 2;
            
        }
        else
        {
            if (main.start)
            {
                GameObject.Find("Player").transform.GetChild(0).GetComponent<cakeslice.OutlineEffect>().lineColor1 = main.otherTeamColor;
            }
            outlineNum = 1;
        }

        transform.Find("Tops").GetComponent<cakeslice.Outline>().color = outlineNum;
        transform.Find("Tops").GetComponent<cakeslice.Outline>().enabled = status;
        transform.Find("Bottoms").GetComponent<cakeslice.Outline>().color = outlineNum;
        transform.Find("Bottoms").GetComponent<cakeslice.Outline>().enabled = status;
        transform.Find("Body").GetComponent<cakeslice.Outline>().color = outlineNum;
        transform.Find("Body").GetComponent<cakeslice.Outline>().enabled = status;
        transform.Find("Shoes").GetComponent<cakeslice.Outline>().color = outlineNum;
        transform.Find("Shoes").GetComponent<cakeslice.Outline>().enabled = status;
    }

    //used to get a new target location
    private Vector3 getNewLocation()
    {
        // Picks a random wander point in a box that depends on type and positionNum. Random.Next
        // excludes its upper bound, so y falls in [273, 300) and z in [−5, 85). For example, type
        // 5 with positionNum 1 gets x in [−130, −50). The look target is set to the same point.
        if (type == 5)
        {
            float xposition;
            float yposition;
            float zposition;
            if (main.position.GetComponent<position>().positionNum == 1)
            {
                yposition = rand.Next(273, 300);
                zposition = rand.Next(-5, 85);
                xposition = rand.Next(-130, -50);
            }
            else
            {
                yposition = rand.Next(273, 300);
                zposition = rand.Next(-5, 85);
                xposition = rand.Next(-130, -100);
            }
            myLookAtPos = new Vector3(xposition, yposition, zposition);
            return new Vector3(xposition, yposition, zposition);
        }

        if (type == 7)
        {
            float xposition;
            float yposition;
            float zposition;
            if (main.position.GetComponent<position>().positionNum == 1)
            {
                yposition = rand.Next(273, 300);
                zposition = rand.Next(-5, 85);
                xposition = rand.Next(-50, 45);
            }
            else
            {
                yposition = rand.Next(273, 300);
                zposition = rand.Next(-5, 85);
                xposition = rand.Next(0, 45);
            }
            myLookAtPos = new Vector3(xposition, yposition, zposition);
            return new Vector3(xposition, yposition, zposition);
        }

        if(type == 9 && main.position.GetComponent<position>().positionNum != 1) {
            float yposition;
            float zposition;
            float xposition;

            yposition = rand.Next(273, 300);
            zposition = rand.Next(-5, 85);
            xposition = rand.Next(-100, 0);
            myLookAtPos = new Vector3(xposition, yposition, zposition);
            return new Vector3(xposition, yposition, zposition);
        }

        if (type == 2)
        {
            float yposition = rand.Next(273, 300);
            float zposition = rand.Next(-5, 85);
            float xposition = rand.Next(-130, -100);
            myLookAtPos = new Vector3(xposition, yposition, zposition);
            return new Vector3(xposition, yposition, zposition);
        }

        if (type == 4)
        {
            float yposition = rand.Next(273, 300);
            float zposition = rand.Next(-5, 85);
            float xposition = rand.Next(-100, 0);
            myLookAtPos = new Vector3(xposition, yposition, zposition);
            return new Vector3(xposition, yposition, zposition);
        }

        if (type == 6)
        {
            float yposition = rand.Next(273, 300);
            float zposition = rand.Next(-5, 85);
            float xposition = rand.Next(0, 45);
            myLookAtPos = new Vector3(xposition, yposition, zposition);
            return new Vector3(xposition, yposition, zposition);
        }

        // Reached by types with no branch, and by type 9 when positionNum is 1.
        return Vector3.zero;
    }

    private void setLight() {
         // Only the current holder is outlined, and no one is outlined when positionNum is 0.
         if(type == main.index && main.position.GetComponent<position>().positionNum != 0) {
           setLight(true);
       }
       else {
           setLight(false);
       }
    }

    private void setSpeed() {
          
          // Toggles between two speeds. With a constantSpeed of 30, the speed drops to 20 while
          // blocked and returns to 30 afterwards. The equality checks allow only one step in each
          // direction.
          if(dontCatch && chaserSpeed == constantSpeed){
             chaserSpeed -= 10f;
         }   
         else if(!dontCatch && chaserSpeed != constantSpeed) {
             chaserSpeed += 10f;
         }
    }

    private void moveToStartPos()
    {
        // Types 2 and 5 share one start point at 13 units per second; types 6 and 7 share another
        // at 25. The exact comparison works because MoveTowards lands exactly on the point.
        if (type == 2)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(-86.5f, 285.6f, 47.8f), 13f * Time.deltaTime);
            transform.LookAt(new Vector3(-86.5f, 285.6f, 47.8f));
            if (transform.position == new Vector3(-86.5f, 285.6f, 47.8f))
            {
                setUp = false;
            }
            
        }
        else if(type == 6)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(8f, 293.6f, 38.8f), 25f  * Time.deltaTime);
            transform.LookAt(new Vector3(8f, 293.6f, 38.8f));
            if (transform.position == new Vector3(8f, 293.6f, 38.8f))
            {
                setUp = false;
            }
        }

        if (type == 5)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(-86.5f, 285.6f, 47.8f), 13f * Time.deltaTime);
            transform.LookAt(new Vector3(-86.5f, 285.6f, 47.8f));
            if (transform.position == new Vector3(-86.5f, 285.6f, 47.8f))
            {
                setUp = false;
            }

        }
        else if (type == 7)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(8f, 293.6f, 38.8f), 25f * Time.deltaTime);
            transform.LookAt(new Vector3(8f, 293.6f, 38.8f));
            if (transform.position == new Vector3(8f, 293.6f, 38.8f))
            {
                setUp = false;
            }
        }
    }

    //check if the target pos vector is in the range that the player should be in
    private bool inMyRange(Vector3 targetPos)
    {
        // Open intervals on x only. Types without a band, including type 9 when positionNum is 1,
        // return false.
        if (type == 2)
        {
            return (targetPos.x > -130f && targetPos.x < -45f);
        }
        else if (type == 4)
        {
            return (targetPos.x > -100f && targetPos.x < 0f);
        }
        else if (type == 6)
        {
            return (targetPos.x > -45f && targetPos.x < 45f);
        }else if (type == 5)
        {
            if (main.position.GetComponent<position>().positionNum == 1)
            {
                return targetPos.x > -130f && targetPos.x < -50f;
            }
            else
            {
                return targetPos.x > -130f && targetPos.x < -100;
            }
            
        }else if (type == 7)
        {
            if (main.position.GetComponent<position>().positionNum == 1)
            {
                return (targetPos.x > -50f && targetPos.x < 45f);
            }
            else
            {
                return (targetPos.x > 0f && targetPos.x < 45f);
            }
        }
        else if(type == 9 && main.position.GetComponent<position>().positionNum != 1) {
            return (targetPos.x > -100f && targetPos.x < 0f);
        }

        return false;
    }

    //Check if the target player is in range to where this instance of this script has to pass to
    private bool readyToThrow(Vector3 targetPos)
    {
        // && binds tighter than ||. Being within 1 unit of the receiver therefore returns true
        // even while a throw is running; otherwise the thrower must be within 70 units, aimed
        // within 5 degrees, and not already throwing.
        return (Vector3.Distance(transform.position, targetPos) < 70f && Vector3.Angle(transform.forward, (targetPos - transform.position)) < 5f && !throwingAnimationGoing || Vector3.Distance(transform.position, targetPos) < 1f);
    }

    //Check if the AI is ready to score on the goal
    private bool readyToScore(Vector3 myGoalPos)
    {
        // Also requires scorerIsLookingAtGoal, which only the snap-to-goal branch in chaserAction
        // sets.
        Vector3 tempScorePos = myScoringPos;
        if (type % 2 == 0)
        {
            tempScorePos = otherScoringPos;
        }
        return (Vector3.Distance(transform.position, tempScorePos) < 20f && scorerIsLookingAtGoal && !throwingAnimationGoing);
    }

    //Return the target pos of the player it is thrown to
    private Transform getTargetPlayer()
    {
        // Pass chain: 7 passes to 3 or 9 depending on positionNum, 9 to 5, 2 to 4, 4 to 6, and any
        // other caller to 3.
        if (type == 7)
        {
            if(main.position.GetComponent<position>().positionNum == 1) {
                return main.players[3].getTransform();
            } else {
                return main.players[9].getTransform();
            }
        }
        else if (type == 9)
        {
            return main.players[5].getTransform();
        }
        else if (type == 2)
        {
            return main.players[4].getTransform();
        }
        else if (type == 4)
        {
            return main.players[6].getTransform();
        }
        return main.players[3].getTransform();
    }

    //function to throw the ball to a player and end the animation timer
    IEnumerator throwBallToPlayer(Transform target)
    {
        throwingAnimationGoing = true;
        transform.GetComponent<Animator>().SetTrigger("Throw");
        yield return new WaitForSeconds(1.3f);
        // The release happens only if this player still holds the ball, since it may have been
        // tackled during the 1.3 s wind-up.
        if (main.index == type)
        {
            main.index = -1;
            heldBall.SetActive(false);
            thrownBall.SetActive(true);
            dontCatch = true;
            timer.Reset();
            timer.Start();
            thrownBall.gameObject.transform.position = heldBall.transform.position;
            // Force is mostly along this player's facing, plus a smaller push along the receiver's
            // facing.
            thrownBall.GetComponent<Rigidbody>().AddForce(transform.forward * 2500f + target.forward * 500f);
        }
        transform.GetComponent<Animator>().SetBool("HoldQuaffle", false);
        yield return new WaitForSeconds(1.95f);
        throwingAnimationGoing = false;
        
    }

    //only for the keepers to throw
    IEnumerator keeperThrow()
    {
        throwingAnimationGoing = true;
        transform.GetComponent<Animator>().SetTrigger("Throw");
        yield return new WaitForSeconds(1.3f);   
        
        // Keepers release without checking whether they still hold the ball.
        main.index = -1;
        heldBall.SetActive(false);
        thrownBall.SetActive(true);
        dontCatch = true;
        thrownBall.gameObject.transform.position = heldBall.transform.position;
        // Random.Next excludes its upper bound. For example, type 1 with offsets 200, −300 and
        // 1000 pushes with (−4800, 400, 1000).
        int xOffset = rand.Next(-1000, 1000);
        int yOffset = rand.Next(-1000, 1000);
        int zOffset = rand.Next(-3000, 3000);
        transform.GetComponent<Animator>().SetBool("HoldQuaffle", false);
        if(type == 1) {
            thrownBall.GetComponent<Rigidbody>().AddForce(new Vector3(-5000 + xOffset, 700 + yOffset, zOffset));
        }
        else {
            thrownBall.GetComponent<Rigidbody>().AddForce(new Vector3(5000 + xOffset, 700 + yOffset, zOffset));
        }

        transform.GetComponent<AudioSource>().Play();
       
        // Re-arms the hold timer for the next possession. The stopwatch reset also starts the 1000
        // ms catch block.
        startTimer = true;
        timer.Reset();
        timer.Start();
        yield return new WaitForSeconds(1.95f);
        throwingAnimationGoing = false;
    }

    //for when the player should, instead of pass, throw the ball to a goal
    IEnumerator throwBallToGoal(Vector3 targetPos)
    {
        throwingAnimationGoing = true;
        transform.GetComponent<Animator>().SetTrigger("Throw");
        yield return new WaitForSeconds(1.3f);
        if (main.index == type)
        {
            main.index = -1;
            heldBall.SetActive(false);
            thrownBall.SetActive(true);
            dontCatch = true;
            timer.Reset();
            timer.Start();
            thrownBall.gameObject.transform.position = heldBall.transform.position;
            // Sets the velocity directly to 100 units per second, aimed from this player's
            // position toward the goal.
            thrownBall.GetComponent<Rigidbody>().velocity = ((targetPos - transform.position).normalized * 100f);
        }
        // The wander target and scoring state are reset whether or not the shot was released.
        myTargetLocation = getNewLocation();
        rotationSpeed = 5f;
        scorerIsLookingAtGoal = false;
        transform.GetComponent<Animator>().SetBool("HoldQuaffle", false);
        yield return new WaitForSeconds(1.95f);
        throwingAnimationGoing = false;
    }
    
    private bool isScorer()
    {
        // Only types 5 and 6 shoot at goal; other holders pass.
        if (type == 5 || type == 6)
        {
            return true;
        }
        return false;
    }

    private bool ballHeldByOtherKeeper()
    {
        if (main.index == 0)
        {
            return true;
        }
        return false;
    }

    private bool ballHeldByMyTeam()
    {
        // In C#, −1 % 2 is −1. With the ball loose, even types therefore get false, while odd
        // types get true because −1 != 0.
        if (type % 2 == 0)
        {
            return main.index % 2 == 0;
        }
        return main.index % 2 != 0;
    }

    public void setVisible(bool status)
    {
        // Toggles renderers, colliders and outlines. Eyes and Eyelashes are optional. A model with
        // exactly 11 children also has the sprite and sphere collider on child 10 toggled.
        transform.GetComponent<CapsuleCollider>().enabled = status;
        transform.Find("Broom").gameObject.SetActive(status);

        //Bottoms
        transform.Find("Bottoms").GetComponent<SkinnedMeshRenderer>().enabled = status;
        transform.Find("Bottoms").GetComponent<cakeslice.Outline>().enabled = status;

        //Body
        transform.Find("default").GetComponent<SkinnedMeshRenderer>().enabled = status;
        transform.Find("Body").GetComponent<SkinnedMeshRenderer>().enabled = status;
        transform.Find("Body").GetComponent<cakeslice.Outline>().enabled = status;
        transform.Find("Hair").GetComponent<SkinnedMeshRenderer>().enabled = status;
        if (transform.Find("Eyes") != null)
        {
            transform.Find("Eyes").GetComponent<SkinnedMeshRenderer>().enabled = status;
        }
        if (transform.Find("Eyelashes") != null)
        {
            transform.Find("Eyelashes").GetComponent<SkinnedMeshRenderer>().enabled = status;
        }

        //Shoes
        transform.Find("Shoes").GetComponent<SkinnedMeshRenderer>().enabled = status;
        transform.Find("Shoes").GetComponent<cakeslice.Outline>().enabled = status;

        //Gloves
        transform.Find("Gloves").GetComponent<SkinnedMeshRenderer>().enabled = status;

        //Tops
        transform.Find("Tops").GetComponent<SkinnedMeshRenderer>().enabled = status;
        transform.Find("Tops").GetComponent<CapsuleCollider>().enabled = status;
        transform.Find("Tops").GetComponent<cakeslice.Outline>().enabled = status;

        if(transform.childCount == 11) {
            transform.GetChild(10).GetComponent<SpriteRenderer>().enabled = status;
            transform.GetChild(10).GetComponent<SphereCollider>().enabled = status;
        }
    }

    public bool personHoldingQuaffleIsKeeper()
    {
        // Types 0 and 1 always count as keepers, and type 3 counts when positionNum is 2. A holder
        // must exist before this is called.
        return (main.getPlayerHoldingQuaffle().getMyType() == 0 || main.getPlayerHoldingQuaffle().getMyType() == 1 || (main.getPlayerHoldingQuaffle().getMyType() == 3 && main.position.GetComponent<position>().positionNum == 2));
    }


}
