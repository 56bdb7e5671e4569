/*
 * Runs a test battle between two armies. Awake lists id-to-name pairs for each side, and listArmy
 * spawns and lays out one avatar per pair, storing each one in addedMonsters by id. A click on
 * testBtn starts testAttack. It sends a random living hero of one side to strike the front-most
 * living enemy and, once that hero is back, hands the turn to the other side. The turns alternate
 * until checkAllDead finds a side wiped out.
 */
using UnityEngine;
using System.Collections;
using System;

public class FightPanel : BaseMonoBehaviour
{

    public GameObject heroPrefab;
    public GameObject testBtn;

    Hashtable leftArmy;
    Hashtable rightArmy;
    /// <summary>
    /// Holds the avatars of both sides keyed by id, so left and right ids must differ or
    /// Hashtable.Add throws on the duplicate.
    /// </summary>
    public Hashtable addedMonsters;

    /// <summary>
    /// gapX is the inner row's offset from startPos; gapY is the vertical step between neighbours
    /// in a row.
    /// </summary>
    const float gapX = 88f;
    const float gapY = 95f;



    public void Awake()
    {
        UIEventListener.Get(testBtn).onClick = onClick;

        addedMonsters = new Hashtable();

        leftArmy = new Hashtable();
        leftArmy.Add(1, "shaqianmo");
        leftArmy.Add(2, "zhainan");
        leftArmy.Add(3, "dagongzai");
        leftArmy.Add(4, "pudadi");
        leftArmy.Add(5, "xiaochoubaji");
        leftArmy.Add(6, "alukaduo");
        listArmy(leftArmy, true);

        rightArmy = new Hashtable();
        rightArmy.Add(101, "shaqianmo");
        rightArmy.Add(102, "zhainan");
        rightArmy.Add(103, "dagongzai");
        rightArmy.Add(104, "pudadi");
        rightArmy.Add(105, "xiaochoubaji");
        rightArmy.Add(106, "alukaduo");
        listArmy(rightArmy, false);
    }

    public void OnEnable()
    {

    }



    void onClick(GameObject go)
    {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
        if (go == testBtn)
        {

            testAttack(true);
        }
    }

    /// <summary>
    /// Both sides are checked first because getRandomHero and getNearestEnemy each need a living
    /// hero on their side. The method calls itself from its last callback with the side flipped, so
    /// turns alternate.
    /// </summary>
    void testAttack(bool left)
    {
        if (checkAllDead(left) || checkAllDead(!left))
        {
            print("Game Over");
            return;
        }

        SuperAvatar hero = getRandomHero(left);

        // Targets the front-most living enemy by x.
        SuperAvatar hitHero = getNearestEnemy(!left);



        hero.showMoveTo(getFrontPos(hero, hitHero), () =>
        {

            // Range(0, 2) yields 0 or 1, giving an even chance of the head attack (50 damage) or
            // the normal one (30).
            if (UnityEngine.Random.Range(0, 2) > 0)
            {

                hero.showHeadAttack(() =>
                {
                    hitHero.UnderAttack("boow");
                    hitHero.showHP(-50f);
                    hero.showJumpTo(hero.standInit, () =>
                    {

                        // The next turn waits for the jump back plus 0.5 s, so attacks in one
                        // chain never overlap.
                        MovieUtils.delayCall(gameObject, 0.5f, () =>
                        {
                            testAttack(!left);
                            return;
                        });

                        return;
                    });
                    return;
                });
            }
            else
            {
                hero.showNormalAttack(() =>
                {
                    hitHero.UnderAttack("boow");
                    hitHero.showHP(-30f);
                    hero.showJumpTo(hero.standInit, () =>
                    {

                        MovieUtils.delayCall(gameObject, 0.5f, () =>
                        {
                            testAttack(!left);
                            return;
                        });

                        return;
                    });
                    return;
                });
            }
            return;
        }, 1f);
    }

    /// <summary>
    /// Returns a point 55 units short of the target on the attacker's side, at the target's height.
    /// Example: an attacker at x -171.8 and a target at 171.8 give x 116.8.
    /// </summary>
    Vector3 getFrontPos(SuperAvatar fromHero, SuperAvatar toHero)
    {
        Vector3 val;
        if (fromHero.standInit.x > toHero.standInit.x)
        {
            val = new Vector3(toHero.standInit.x + 55f, toHero.standInit.y);
        }
        else
        {
            val = new Vector3(toHero.standInit.x - 55f, toHero.standInit.y);
        }
        return val;
    }

    /// <summary>
    /// With more than four entries, an inner row takes num - (num/2 + 1) of them and an outer row
    /// the rest; six entries give 2 and 4. With four or fewer, all go in the inner row. Hashtable
    /// enumeration order, not key order, decides who lands where. Left x values are negated so the
    /// two armies mirror each other around x 0.
    /// </summary>
    void listArmy(Hashtable heroArr, bool left)
    {
        int num = heroArr.Count;
        int depth = 1;
        Vector2 startPos = left ? new Vector2(20f, 0) : new Vector2(200f, 0);

        bool big4 = (num > 4);

        // These are the outer and inner row sizes; the temp copies keep the original sizes while
        // the counters count down.
        int residue = big4 ? num / 2 + 1 : 0;
        int residue2 = num - residue;
        int tempresidue = residue2;
        int tempresidue2 = residue;

        
        int count2 = 0;int count = 0;
        foreach (DictionaryEntry obj in heroArr)
        {
            SuperAvatar hero = creatHeros((int)obj.Key, (string)obj.Value, left);
            if (hero)
            {
                Vector2 vect;
                vect = new Vector2();
                if (residue2 > 0)
                {
                    bool odd = count % 2 > 0;
                    float tempx;

                    // tempx spreads the row around y 0 in half steps. A row of 2 gets 0.5 and 0.5,
                    // flipped below to y -47.5 and +47.5. A row of 3 gets 0, 1 and 1, giving y 0,
                    // +95 and -95. Each step also moves 17.6 outward in x.
                    if (tempresidue % 2 == 0)
                    {
                        tempx = odd ? count / 2f : (count + 1f) / 2f;
                    }
                    else
                    {
                        tempx = odd ? (count + 1f) / 2f : count / 2f;
                    }

                    if (left)
                    {
                        vect.x = -startPos.x - gapX - 55f - 17.6f * tempx;
                    }
                    else
                    {
                        vect.x = startPos.x + gapX + 55f + 17.6f * tempx;
                    }

                    float tempy = tempresidue * gapY;
                    tempx = odd ? tempx : -tempx;
                    
                    // tempy / tempresidue equals gapY, so y = ±gapY * tempx.
                    vect.y = (tempy * tempx) / tempresidue;
                    residue2--;
                    count++;
                }
                else if (residue > 0)
                {
                    // The outer row sits 176 out instead of gapX; a row of 4 gets y -47.5, +47.5,
                    // -142.5 and +142.5.
                    bool odd = count2 % 2 > 0;
                    float tempx;

                    if (tempresidue2 % 2 == 0)
                    {
                        tempx = odd ? count2 / 2f : (count2 + 1f) / 2f;
                    }
                    else
                    {
                        tempx = odd ? (count2 + 1f) / 2f : count2 / 2f;
                    }

                    if (left)
                    {
                        vect.x = -startPos.x - 176f - 55f - 17.6f * tempx;
                    }
                    else
                    {
                        vect.x = startPos.x + 176f + 55f + 17.6f * tempx;
                    }

                    float tempy = tempresidue2 * gapY;
                    tempx = odd ? tempx : -tempx;
                    vect.y = (tempy * tempx) / tempresidue2;
                    residue--;
                    count2++;
                }


                hero.initPosition(vect);


                UISprite tempSp = hero.model;
                // Avatars above y 0 get 5 less depth and the rest 5 more, so lower figures draw
                // over higher ones; the first placed avatar gets 2 less again. Example: a first
                // avatar at y -47.5 gets model 52, face 53, shadow 39 and light 59.
                int tempn = (vect.y > 0f) ? -5 : 5;
                tempn = (depth == 1) ? tempn - 2 : tempn;

                tempSp.depth = 50 - depth + tempn;
                tempSp = hero.face.gameObject.GetComponent<UISprite>();
                tempSp.depth = 50 - depth + tempn + 1;

                tempSp = hero.shadow;
                tempSp.depth = 40 - depth;

                tempSp = hero.skillLight.gameObject.GetComponent<UISprite>();
                tempSp.depth = 60 - depth;

                // depth is local to this call, so it restarts at 1 for each army.
                depth++;
            }
        }
    }



    /// <summary>
    /// Registers the avatar in addedMonsters and sets it standing and facing the other side. It
    /// returns null without registering when the prefab has no SuperAvatar, and listArmy then skips
    /// that entry.
    /// </summary>
    SuperAvatar creatHeros(int id, string monName, bool left)
    {
        GameObject avatar = NGUITools.AddChild(gameObject, heroPrefab);

        if (avatar != null)
        {
            SuperAvatar avatarScript = avatar.GetComponent<SuperAvatar>();

            if (avatarScript)
            {
                avatarScript.name = "BattleAvatar" + id;
                avatarScript.show(monName);
                avatarScript.changeState = BaseAvatar.Action.stand;
                avatarScript.changeDirect = left ? BaseAvatar.Direct.right : BaseAvatar.Direct.left;
                addedMonsters.Add(id, avatarScript);
                avatarScript.initHero();
                return avatarScript;
            }
        }
        return null;
    }

    /// <summary>
    /// Picks left ids 1..Count or right ids 101..100+Count (the int Range excludes its upper
    /// bound). This only finds avatars when the army keys are exactly those numbers.
    /// </summary>
    SuperAvatar getRandomHero(bool left)
    {
        int ran;
        if (left)
        {
            ran = UnityEngine.Random.Range(1, leftArmy.Count + 1);
        }
        else
        {
            ran = 100 + UnityEngine.Random.Range(1, rightArmy.Count + 1);
        }

        SuperAvatar hero = (SuperAvatar)addedMonsters[ran];


        // Retries until a living hero is found; testAttack has checked that one lives.
        if (hero.dead)
        {
            return getRandomHero(left);
        }
        return hero;
    }

    /// <summary>
    /// An empty army counts as all dead, since 0 equals Count.
    /// </summary>
    bool checkAllDead(bool left)
    {
        if (left)
        {
            int leftDead = 0;
            foreach (DictionaryEntry obj in leftArmy)
            {
                int id = (int)obj.Key;
                SuperAvatar hero = (SuperAvatar)addedMonsters[id];
                if (hero.dead)
                {
                    leftDead++;
                }
            }

            if (leftDead == leftArmy.Count)
            {
                return true;
            }
        }
        else
        {
            int rightDead = 0;
            foreach (DictionaryEntry obj in rightArmy)
            {
                int id = (int)obj.Key;
                SuperAvatar hero = (SuperAvatar)addedMonsters[id];
                if (hero.dead)
                {
                    rightDead++;
                }
            }

            if (rightDead == rightArmy.Count)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The flag names the side being searched, so testAttack passes !left. On the left the living
    /// hero with the largest x wins, on the right the one with the smallest x: in both cases the
    /// one nearest the middle. Returns null when all are dead.
    /// </summary>
    SuperAvatar getNearestEnemy(bool left)
    {
        SuperAvatar nearestHero = null;
        if (left)
        {
            foreach (DictionaryEntry obj in leftArmy)
            {
                int id = (int)obj.Key;
                SuperAvatar hero = (SuperAvatar)addedMonsters[id];
                if (hero.dead)
                    continue;

                if (nearestHero == null)
                {
                    nearestHero = hero;
                }
                else if (hero.transform.localPosition.x > nearestHero.transform.localPosition.x)
                {
                    nearestHero = hero;
                }
            }
        }
        else
        {
            foreach (DictionaryEntry obj in rightArmy)
            {
                int id = (int)obj.Key;
                SuperAvatar hero = (SuperAvatar)addedMonsters[id];
                if (hero.dead)
                    continue;

                if (nearestHero == null)
                {
                    nearestHero = hero;
                }
                else if (hero.transform.localPosition.x < nearestHero.transform.localPosition.x)
                {
                    nearestHero = hero;
                }
            }
        }


        return nearestHero;
    }


}
