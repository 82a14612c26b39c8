/*
 * Builds an endless road as a chain of tile instances and scatters obstacles and coins on each new
 * tile. Obstacle count and the variety of obstacle types both rise with the number of tiles placed
 * so far. Start lays down twenty tiles. AddTile attaches each later tile at the previous tile's
 * ConnectionPoint and then calls EncumberLastTile, which chooses lanes and x positions from moving
 * random windows. It then places coins, looking back at the obstacles it just added to move coins
 * out of their lanes. The three lists hold the live instances, and RemoveFirstTile and
 * ClearWrongObstacles destroy old ones and drop them from the lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadController : MonoBehaviour
{
    /// <summary>
    /// Tile prefab. It must have a ConnectionPoint among its children, because AddTile looks one up
    /// on the newest tile to place the next.
    /// </summary>
    public GameObject roadTile;
    /// <summary>
    /// Obstacle prefabs, picked by index. Every placed obstacle compares against indexes 3 and 4,
    /// so the array needs at least five entries once obstacles appear. Index 3 is placed beside the
    /// road and index 4 is placed high with two fillers.
    /// </summary>
    public GameObject[] obstacles;
    /// <summary>
    /// Coin prefab. It needs a Coin component whenever coin values are doubled, since the coin loop
    /// sets coinPrice on it.
    /// </summary>
    public GameObject dollarCoin;
    public Explosion explosion;
    public AudioClip explosionSound;

    /// <summary>
    /// Counts every tile ever added. RemoveFirstTile does not lower it, so it measures progress and
    /// drives obstacle count, difficulty and coin count.
    /// </summary>
    int numberOfTiles = 0;
    /// <summary>
    /// Live tiles, oldest first. The last entry is where the next tile attaches and the one
    /// EncumberLastTile fills.
    /// </summary>
    List<GameObject> roadTiles = new List<GameObject>();
    /// <summary>
    /// Placed obstacles in placement order. Both spacing checks and the coin look-back read the
    /// newest entries from the end of this list.
    /// </summary>
    List<GameObject> obstaclesList = new List<GameObject>();
    List<GameObject> coins = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        // The first tile goes at the prefab's own position and the other nineteen are chained
        // after it.
        for (int i = 0; i < 20; i++)
        {
            AddTile();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AddTile ()
    {
        // The first tile is placed where the prefab sits and gets no obstacles or coins, so the
        // run starts clear.
        if (roadTiles.Count == 0)
        {
            roadTiles.Add(Instantiate(roadTile));
            numberOfTiles++;
            return;
        }
        ConnectionPoint connectionPoint = roadTiles[roadTiles.Count - 1].GetComponentInChildren<ConnectionPoint>();
        // The new tile sits 25 units further along x than the connection point, with the same y
        // and z. For example, a point at x 100 puts the tile at x 125.
        roadTiles.Add(Instantiate(roadTile, new Vector3(connectionPoint.transform.position.x + 25, connectionPoint.transform.position.y, connectionPoint.transform.position.z), Quaternion.identity));
        numberOfTiles++;
        // This must follow the Add above, because EncumberLastTile works on the last entry of
        // roadTiles.
        EncumberLastTile();
    }


    /// <summary>
    /// Fills the newest tile in two steps: first up to numberOfObstacles obstacle attempts, each of
    /// which may add one or three instances, then a row of coins.
    /// </summary>
    void EncumberLastTile ()
    {
        // Tiles 2 and 3 get no obstacle attempts, tiles 4 to 29 get one, and tile 30 onward gets
        // two.
        int numberOfObstacles = 0;
        if (numberOfTiles >= 4)
        {
            numberOfObstacles = 1;
        }
        if (numberOfTiles >= 30)
        {
            numberOfObstacles = 2;
        }

        // Difficulty bands by tile count. The band controls how many obstacle prefabs can be
        // drawn, and from band 5 up, which filler types sit beside a high obstacle.
        int difficulty = 0;
        if (numberOfTiles >= 0 && numberOfTiles <= 13)
        {
            difficulty = 1;
        }
        else if (numberOfTiles >= 14 && numberOfTiles <= 30)
        {
            difficulty = 2;
        }
        else if (numberOfTiles >= 30 && numberOfTiles <= 45)
        {
            difficulty = 3;
        }
        else if (numberOfTiles >= 46 && numberOfTiles <= 50)
        {
            difficulty = 4;
        }
        else if (numberOfTiles >= 51 && numberOfTiles <= 58)
        {
            difficulty = 5;
        }
        else if (numberOfTiles >= 59 && numberOfTiles <= 65)
        {
            difficulty = 6;
        }
        else if (numberOfTiles >= 66)
        {
            difficulty = 7;
        }

        if (difficulty > 0)
        {
            GameObject currentTile = roadTiles[roadTiles.Count - 1];
            // Placement windows are measured from 25 units behind the tile's x. A tile at x 125
            // gives start 100.
            float start = currentTile.transform.position.x - 25;
            // The first window covers start+0 to start+10. Each placement moves the window
            // forward.
            float startValue = 0;
            float endValue = 10;
            // Counts instances added for this tile, so the coin loop knows how many of the newest
            // obstaclesList entries belong to it.
            int obstaclesOnTile = 0;

            for (int i = 0; i < numberOfObstacles; i++)
            {
                // The floor of Random.Range(1, 2.3f) is 1 when the roll is below 2, about 1/1.3 or
                // 77% of the time. Otherwise this attempt places nothing.
                if (Mathf.FloorToInt(Random.Range(1, 2.3f)) == 1)
                {

                    float position = start + Random.Range(startValue, endValue);
                    // The lane is numbered 1 to 3, turned into z 4, 0 and -4 below.
                    int lane = Mathf.FloorToInt(Random.Range(1, 3.99f));

                    // Once two obstacles exist, the two newest are turned back into lane numbers
                    // so that a third one in a row in the same lane can be avoided.
                    if (obstaclesList.Count >= 2)
                    {
                        int lastLane = 0;
                        int laneBeforeLast = 0;
                        // z 4 maps to lane 1, z 0 to lane 2 and z -4 to lane 3. A side obstacle at
                        // z 0.5 floors to 0 and counts as lane 2, while one at -0.5 floors to -1,
                        // matches no case and leaves the lane at 0.
                        switch (Mathf.FloorToInt(obstaclesList[obstaclesList.Count - 1].transform.position.z))
                        {
                            case -4:
                                lastLane = 3;
                                break;

                            case 0:
                                lastLane = 2;
                                break;

                            case 4:
                                lastLane = 1;
                                break;
                        }
                        switch (Mathf.FloorToInt(obstaclesList[obstaclesList.Count - 2].transform.position.z))
                        {
                            case -4:
                                laneBeforeLast = 3;
                                break;

                            case 0:
                                laneBeforeLast = 2;
                                break;

                            case 4:
                                laneBeforeLast = 1;
                                break;
                        }

                        // The lane is redrawn only when both previous obstacles are in the drawn
                        // lane. The new lane is always one of the other two.
                        if (lastLane == lane && laneBeforeLast == lane)
                        {
                            switch (lastLane)
                            {
                                case 1:
                                    // Flooring Random.Range(2, 3.99f) gives lane 2 or 3.
                                    lane = Mathf.FloorToInt(Random.Range(2, 3.99f));
                                    break;

                                case 3:
                                    // Flooring Random.Range(1, 2.99f) gives lane 1 or 2.
                                    lane = Mathf.FloorToInt(Random.Range(1, 2.99f));
                                    break;

                                case 2:
                                    // From the middle lane, a coin flip sends the obstacle to lane
                                    // 1 or lane 3.
                                    if (Mathf.FloorToInt(Random.Range(0, 1.99f)) == 0)
                                    {
                                        lane = 1;
                                    }
                                    else
                                    {
                                        lane = 3;
                                    }
                                    break;
                            }
                        }
                    }

                    GameObject typeOfObstacle = obstacles[0];

                    // Each band widens the pool of prefab indexes: band 2 draws from 0 and 1, band
                    // 3 from 0 to 2, band 4 from 0 to 3, and band 5 and above from 0 to 4. Index 3
                    // can first appear at band 4 and index 4 at band 5.
                    if (difficulty == 1)
                    {
                        typeOfObstacle = obstacles[0];
                    }
                    else if (difficulty == 2)
                    {
                        typeOfObstacle = obstacles[Mathf.FloorToInt(Random.Range(0, 1.99f))];
                    }
                    else if (difficulty == 3)
                    {
                        typeOfObstacle = obstacles[Mathf.FloorToInt(Random.Range(0, 2.99f))];
                    }
                    else if (difficulty == 4)
                    {
                        typeOfObstacle = obstacles[Mathf.FloorToInt(Random.Range(0, 3.99f))];
                    }
                    else if (difficulty >= 5)
                    {
                        typeOfObstacle = obstacles[Mathf.FloorToInt(Random.Range(0, 4.99f))];                        
                    }

                    if (typeOfObstacle == obstacles[3])
                    {
                        // If the previous obstacle's Obstacle damage floors to 50, this attempt is
                        // skipped: continue moves to the next attempt without placing anything.
                        if (obstaclesList[obstaclesList.Count - 1].GetComponentInChildren<Obstacle>() && Mathf.FloorToInt(obstaclesList[obstaclesList.Count - 1].GetComponentInChildren<Obstacle>().damage) == 50)
                        {
                            continue;
                        }
                        // Keeps at least 20 units after the previous obstacle by pushing the
                        // position forward by the shortfall, capped at 25. For example, previous
                        // at x 110 and position 115 gives a gap of 5, so 15 is added and the
                        // obstacle lands at x 130.
                        if (position - obstaclesList[obstaclesList.Count - 1].transform.position.x <= 20)
                        {
                            position += Mathf.Clamp(20 - (position - obstaclesList[obstaclesList.Count - 1].transform.position.x), 0, 25);
                        }

                        // On a coin flip, the obstacle goes either at z 0.5 turned 180 degrees or
                        // at z -0.5 unrotated.
                        bool rightSide = Mathf.FloorToInt(Random.Range(0, 1.99f)) == 0;

                        obstaclesList.Add(Instantiate(typeOfObstacle, new Vector3(position, 0.2f, rightSide ? 0.5f : -0.5f), Quaternion.Euler(0, rightSide ? 180 : 0, 0)));
                        // The next window starts 20 past this window's end and is 30 wide, so a
                        // window of 0–10 becomes 30–60.
                        startValue = endValue + 20;
                        endValue = startValue + 30;
                        obstaclesOnTile++;
                    }
                    else if (typeOfObstacle == obstacles[4])
                    {

                        if (obstaclesList[obstaclesList.Count - 1].GetComponentInChildren<Obstacle>() && Mathf.FloorToInt(obstaclesList[obstaclesList.Count - 1].GetComponentInChildren<Obstacle>().damage) == 50)
                        {
                            continue;
                        }
                        if (position - obstaclesList[obstaclesList.Count - 1].transform.position.x <= 20)
                        {
                            position += Mathf.Clamp(20 - (position - obstaclesList[obstaclesList.Count - 1].transform.position.x), 0, 25);
                        }

                        // Type 4 goes high in that lane and two more obstacles fill the other
                        // two lanes at road level.
                        float zPosition = 0;
                        switch (lane)
                        {
                            case 1:
                                zPosition = 4;
                                break;

                            case 2:
                                zPosition = 0;
                                break;

                            case 3:
                                zPosition = -4;
                                break;
                        }

                        // The high obstacle sits at y 1.7 in the chosen lane.
                        obstaclesList.Add(Instantiate(typeOfObstacle, new Vector3(position, 1.7f, zPosition), Quaternion.identity));
                        // The two fillers take the two lanes the high obstacle does not use.
                        float zPosition1 = 0;
                        float zPosition2 = 0;
                        switch (lane)
                        {
                            case 1:
                                zPosition1 = 0;
                                zPosition2 = -4;
                                break;

                            case 2:
                                zPosition1 = 4;
                                zPosition2 = -4;
                                break;

                            case 3:
                                zPosition1 = 4;
                                zPosition2 = 0;
                                break;
                        }


                        // Filler pool by band: band 5 draws only index 0, band 6 draws index 0 or
                        // 1, and band 7 draws from 0 to 2.
                        float fillerMin;
                        float fillerMax;
                        switch (difficulty)
                        {
                            case 5:
                                fillerMin = 0;
                                fillerMax = 0.99f;
                                break;

                            case 6:
                                fillerMin = 0;
                                fillerMax = 1.99f;
                                break;

                            case 7:
                                fillerMin = 0;
                                fillerMax = 2.99f;
                                break;

                            default:
                                fillerMin = 0;
                                fillerMax = 2.99f;
                                break;
                        }

                        GameObject filler1 = obstacles[Mathf.FloorToInt(Random.Range(fillerMin, fillerMax))];
                        obstaclesList.Add(Instantiate(filler1, new Vector3(position, 0.12f, zPosition1), Quaternion.identity));
                        GameObject filler2 = obstacles[Mathf.FloorToInt(Random.Range(fillerMin, fillerMax))];
                        obstaclesList.Add(Instantiate(filler2, new Vector3(position, 0.12f, zPosition2), Quaternion.identity));
                        // All three instances count toward obstaclesOnTile so that coins also
                        // avoid the fillers.
                        obstaclesOnTile += 3;
                        // Clamps keep the next window near the tile's start.
                        startValue = Mathf.Clamp(endValue + 25, 10, 40);
                        // With endValue 10, startValue becomes Clamp(35, 10, 40) = 35 and endValue
                        // becomes Clamp(65, 20, 45) = 45.
                        endValue = Mathf.Clamp(startValue + 30, 20, 45) ;

                    }
                    else
                    {
                        // An ordinary obstacle at road level in the chosen lane.
                        float zPosition = 0;
                        switch (lane)
                        {
                            case 1:
                                zPosition = 4;
                                break;

                            case 2:
                                zPosition = 0;
                                break;

                            case 3:
                                zPosition = -4;
                                break;
                        }
                        // The 20-unit spacing applies here only after at least 20 obstacles have
                        // been placed and only when the previous one's damage floors to 50.
                        if (obstaclesList.Count >= 20 && obstaclesList[obstaclesList.Count - 1].GetComponentInChildren<Obstacle>() && Mathf.FloorToInt(obstaclesList[obstaclesList.Count - 1].GetComponentInChildren<Obstacle>().damage) == 50)
                        {
                            if (position - obstaclesList[obstaclesList.Count - 1].transform.position.x <= 20)
                            {
                                position += Mathf.Clamp(20 - (position - obstaclesList[obstaclesList.Count - 1].transform.position.x), 0, 25);
                            }
                            else if (obstaclesList[obstaclesList.Count - 1].GetComponent<Door>() && Mathf.FloorToInt(obstaclesList[obstaclesList.Count - 1].GetComponentInChildren<Obstacle>().damage) == 10)
                            {
                                if (position - obstaclesList[obstaclesList.Count - 1].transform.position.x <= 20)
                                {
                                    position += Mathf.Clamp(20 - (position - obstaclesList[obstaclesList.Count - 1].transform.position.x), 0, 25);
                                }
                            }

                        }
                        obstaclesList.Add(Instantiate(typeOfObstacle, new Vector3(position, 0.12f, zPosition), Quaternion.identity));
                        // The next window starts 10 past this window's end and is 30 wide, so a
                        // window of 0–10 becomes 20–50.
                        startValue = endValue + 10;
                        endValue = startValue + 30;
                        // The coin loop looks back at obstaclesOnTile entries.
                        obstaclesOnTile++;
                    }


                }
            }
            if (numberOfTiles >= 2)
            {
                // One more coin for every six tiles. Tile 30 gives 30 / 6 + 1 = 6 coins.
                int howMany = (numberOfTiles) / 6 + 1;
                int multiplier = 1;
                // Above seven coins, the count is halved and each coin's value is doubled. Tile 48
                // gives 9 coins, which becomes 4 coins worth 2 each.
                while (howMany > 7)
                {
                    multiplier = multiplier * 2;
                    howMany /= 2;
                }
                float xValue = 0;
                // The 50 units from start are split into howMany slots, and each coin lands at a
                // random x within its slot.
                float incValue = (50f / howMany);
                // The starting lane is 1 to 3, converted to z 4, 0 or -4 by the switch below.
                int zValue = Mathf.FloorToInt(Random.Range(1,3.99f));

                switch(zValue)
                {
                    case 1:
                        zValue = 4;
                        break;

                    case 2:
                        zValue = 0;
                        break;

                    case 3:
                        zValue = -4;
                        break;
                }

                for (int i = 0; i < howMany; i++)
                {
                    // The floor of Random.Range(1, 4.99f) is 1 about 1 time in 3.99, roughly 25%.
                    // When it is, the coin row moves to one of the other two lanes.
                    if (Mathf.FloorToInt(Random.Range(1, 4.99f)) == 1)
                    {
                        switch (zValue)
                        {
                            case -4:
                                zValue = Mathf.FloorToInt(Random.Range(1, 2.99f)) == 1 ? 0 : 4;
                                break;

                            case 0:
                                zValue = Mathf.FloorToInt(Random.Range(1, 2.99f)) == 1 ? -4 : 4;
                                break;

                            case 4:
                                zValue = Mathf.FloorToInt(Random.Range(1, 2.99f)) == 1 ? -4 : 0;
                                break;
                        }                        
                    }

                    float position = start + Random.Range(xValue, incValue);

                    // Checks each obstacle placed on this tile. If one is within 4 units in x and
                    // in the coin's lane, the coin moves to another lane.
                    for (int j = 0; j< obstaclesOnTile; j++)
                    {
                        // An obstacle is out of the coin's path when it is at least 4 units away
                        // in x in either direction.
                        bool notInPath = obstaclesList[obstaclesList.Count - (1 + j)].transform.position.x - position >= 4 || position - obstaclesList[obstaclesList.Count - (1 + j)].transform.position.x >= 4;
                        if (notInPath)
                        {
                            continue;
                        }
                        if (Mathf.FloorToInt(obstaclesList[obstaclesList.Count - (1 + j)].transform.position.z) == zValue)
                        {
                            switch (zValue)
                            {
                                case -4:
                                    zValue = Mathf.FloorToInt(Random.Range(1, 2.99f)) == 1 ? 0 : 4;
                                    break;

                                case 0:
                                    zValue = Mathf.FloorToInt(Random.Range(1, 2.99f)) == 1 ? -4 : 4;
                                    break;

                                case 4:
                                    zValue = Mathf.FloorToInt(Random.Range(1, 2.99f)) == 1 ? -4 : 0;
                                    break;
                            }
                        }
                    }
                    // The coin is placed at height 1 in the lane chosen by the steps above.
                    coins.Add(Instantiate(dollarCoin, new Vector3(position, 1f, zValue), Quaternion.identity));
                    if (multiplier != 1)
                    {
                        // Coins keep their prefab value unless halving raised the multiplier.
                        coins[coins.Count - 1].GetComponent<Coin>().coinPrice = multiplier;
                    }
                    // Each new slot begins 0.7 past the end of the previous one. With 5 coins the
                    // slots are 0–10, 10.7–20.7, 21.4–31.4, and so on.
                    xValue = incValue + 0.7f;
                    incValue = xValue + (50f / howMany);
                }
            }
        }
    }

    /// <summary>
    /// Destroys the oldest tile and does nothing if no tiles remain. numberOfTiles is left
    /// unchanged.
    /// </summary>
    public void RemoveFirstTile ()
    {
        if (roadTiles.Count == 0)
        {
            return;
        }
        Destroy(roadTiles[0]);
        roadTiles.RemoveAt(0);
    }

    /// <summary>
    /// Drops the obstacles and coins that the Wiper has destroyed, and destroys and drops those
    /// more than one tile behind the car.
    /// </summary>
    public void ClearWrongObstacles (Vector3 carPos)
    {
        // Obstacles and coins are cleared by the same rule.
        foreach (List<GameObject> list in new[] { obstaclesList, coins })
        {
            foreach (GameObject item in list)
            {
                // Unity's overloaded bool is false for objects already destroyed, so those are not
                // destroyed again.
                if (item && item.transform.position.x < carPos.x - 25)
                {
                    Destroy(item);
                }
            }
            // Destroy takes effect at the end of the frame, so items destroyed above still count
            // as live here but are removed by the same position test. Items that were already
            // destroyed are removed through !item.
            list.RemoveAll(item => !item || item.transform.position.x < carPos.x - 25);
        }
    }
}
