/*
 * Destroys its GameObject a set time after Awake, reading the lifetime in milliseconds;
 * DestoryMagic schedules another destruction with a delay in seconds.
 */
using UnityEngine;

public class setTime : MonoBehaviour
{
    private float startHao = 0;//秒的毫秒表示
    private float delayTime = 0;//延迟时间差
    private float lifeHao = 0;//生命
    public float start = 2000;
    public float life = 10000;
    private bool b = true;
    // Use this for initialization
    void Awake()
    {
        startHao = start / 1000;
        // Milliseconds become seconds for Destroy: the default 10000 gives 10.
        lifeHao = life / 1000;
        Destroy(gameObject, lifeHao);
    }

    public void DestoryMagic(float lifeTime)
    {
        Destroy(gameObject, lifeTime);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
