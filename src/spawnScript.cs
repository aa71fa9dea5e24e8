/*
 * While playerScript.showEnd is false, drops enemies and power-ups at random x positions at this
 * object's height on a timer. Each spawn is a power-up with chance 1/powerChance, or is forced
 * after a run of enemies. Which power-up appears is narrowed by research entries in the saved slot
 * and by playerScript.unlockID. Start reads sScript, which Awake assigns only when an object named
 * Save exists.
 */
using System;
using UnityEngine;

[Serializable]
public class spawnScript : MonoBehaviour
{
    public Transform[] enemyObjects;
    public Transform[] powerObjects;
    public float timer = 0;
    public float spawnTime = 2;
    public float origSpawnTime;
    public float randGrav = 0;
    /// <summary>
    /// Upper bound of the random roll; Start lowers it by playerScript.powerBonus but not below 10.
    /// </summary>
    public int powerChance = 15;
    public int streak = 0;
    private float posMaxX = 6.5f;
    private float posMinX = -6.5f;
    public float posNextX;
    public bool isAllSpeed;
    public bool isAllSize;
    public saveScript sScript;
    public GameObject saveObject;
    public int activeIndex;
    
    public virtual void Awake ()
    {
        saveObject = GameObject.Find("Save");
        if (saveObject)
        {
            sScript = saveObject.transform.GetComponent(typeof(saveScript)) as saveScript;
            activeIndex = PlayerPrefs.GetInt("ActiveIndex");
        }
        isAllSpeed = false;
        isAllSize = false;
    }
    
    public virtual void Start ()
    {
        origSpawnTime = spawnTime;
        powerChance -= playerScript.powerBonus;
        if (powerChance < 10) powerChance = 10;
        // Only one of research 25 or 26 takes effect, and 25 wins when both have levels.
        if (sScript.saveTable[activeIndex].research[25].lvl > 0)
        {
            isAllSpeed = true;
            sScript.saveTable[activeIndex].research[25].Reload();
        }
        else if (sScript.saveTable[activeIndex].research[26].lvl > 0)
        {
            isAllSize = true;
            sScript.saveTable[activeIndex].research[26].Reload();
        }
        else
        {
            isAllSpeed = false;
            isAllSize = false;
        }
    }
    
    public virtual void Update ()
    {
        if (!playerScript.showEnd)
        {
            timer += Time.deltaTime;
            // Resetting timer to zero drops any overshoot, so intervals run slightly past
            // spawnTime.
            if (!(timer < spawnTime))
            {
                randGrav = UnityEngine.Random.Range(0.01f, 0.1f);
                posNextX = UnityEngine.Random.Range(posMinX, posMaxX);
                // Integer Range excludes the maximum, so r is 0..powerChance-1 and r == 1 has odds
                // 1/powerChance. With powerChance 12, the streak check forces a power-up on the
                // spawn after 11 enemies in a row.
                var r = UnityEngine.Random.Range(0, powerChance);
                if (r == 1 || streak == powerChance - 1)
                {
                    SpawnPower();
                    streak = 0;
                }
                else
                {
                    SpawnEnemy();
                    streak++;
                }
                timer = 0;
            }
        }
    }
    
    public virtual void SpawnEnemy ()
    {
        int enemyIndex;
        // A setColor of -1 picks any enemy prefab; otherwise every enemy uses that index.
        if (playerScript.setColor == -1) enemyIndex = UnityEngine.Random.Range(0, enemyObjects.Length);
        else enemyIndex = playerScript.setColor;
        var enemy = Instantiate(enemyObjects[enemyIndex], new Vector3(posNextX, transform.position.y, 0), enemyObjects[enemyIndex].transform.rotation) as Transform;
        var currentEnemy = enemy.transform.GetComponent(typeof(enemyScript)) as enemyScript;
        currentEnemy.SetGravity(randGrav);
    }
    
    public virtual void SpawnPower ()
    {
        var powerIndex = UnityEngine.Random.Range(0, powerObjects.Length);
        if (isAllSpeed)
        {
            powerIndex = 6;
        }
        else if (isAllSize)
        {
            powerIndex = 5;
        }
        else
        {
            // An energy pick is rerolled half the time, and the reroll may land on energy again.
            if (powerObjects[powerIndex].transform.tag == "power energy" && !(UnityEngine.Random.value <= 0.5f)) powerIndex = UnityEngine.Random.Range(0, powerObjects.Length);
            // Research prefabs are rerolled away unless the unlock entry is still locked, and
            // always when there is no unlock id.
            if (playerScript.unlockID > -1)
            {
                while (!sScript.saveTable[activeIndex].research[playerScript.unlockID].isLocked && powerObjects[powerIndex].transform.tag == "research") powerIndex = UnityEngine.Random.Range(0, powerObjects.Length);
            }
            else
            {
                while (playerScript.unlockID == -1 && powerObjects[powerIndex].transform.tag == "research") powerIndex = UnityEngine.Random.Range(0, powerObjects.Length);
            }
            // If an object tagged research already exists, any research pick is rerolled until a
            // non-research prefab comes up.
            if (powerObjects[powerIndex].transform.tag == "research" && GameObject.FindWithTag("research")) 
                while (powerObjects[powerIndex].transform.tag == "research") powerIndex = UnityEngine.Random.Range(0, powerObjects.Length);
        }
        var power = Instantiate(powerObjects[powerIndex], new Vector3(posNextX, transform.position.y, 0), powerObjects[powerIndex].transform.rotation) as Transform;
        // Power-ups carry the same enemyScript as enemies and get the same random gravity.
        var currentEnemy = power.transform.GetComponent(typeof(enemyScript)) as enemyScript;
        currentEnemy.SetGravity(randGrav);
    }
}
