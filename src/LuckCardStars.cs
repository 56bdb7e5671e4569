/*
 * Moves one particle with a random start velocity, adds gravity each frame, bounces it at a floor
 * line and hides the stars object after a set time. OnEnable picks the velocity and OnDisable
 * restores the start position, so each re-enable replays from the same spot.
 */
using UnityEngine;

public class LuckCardStars : BaseMonoBehaviour
{
    public GameObject stars;    //粒子
    public float boundaryDown;  //底部边界值
    public float bound;         //反弹力度
    public float gravity;       //重力

    public float direX;         //方向X
    public float direY;         //方向Y
    public float time;          //持续时间
    private Vector3 initPosition;

    private Vector3 direction;    //方向
    private float countTime;      //计时

    public void OnEnable()
    {
        initPosition = transform.localPosition;

        //设置方向
        direction = new Vector3(Random.value * direX, Random.value * direY, 0);
    }
    public void OnDisable()
    {
        // Resetting on disable means each activation runs the full time again.
        countTime = 0;
        transform.localPosition = initPosition;
    }
    public void Update()
    {
        //计时钟

        if (countTime >= time)
        {
            stars.SetActive(false);
        }

        // Added once per frame rather than scaled by frame time.
        direction += new Vector3(0, gravity, 0);

        //判断边界值
        if (transform.localPosition.y <= boundaryDown && direction.y < 0)
        {
            // Only when moving down past the floor; bound multiplies y, e.g. with bound -0.5 a
            // fall of -100 becomes a rise of 50.
            direction = new Vector3(direction.x, direction.y * bound, 0);
        }

        transform.localPosition += direction * Time.deltaTime;

        countTime += Time.deltaTime;
    }
}
