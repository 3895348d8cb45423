/*
 * While the static isshakeCamera flag is set, shakes the assigned camera for three seconds by
 * moving its viewport rect about twenty times a second. It then restores the full-screen rect,
 * clears the flag and resets the timing for the next shake.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour {

    public static float shakeTime = 3f;
    public static float frameTime;
    public Camera cam;
    private float fps = 20;//帧  
    private float shakeDelta = 0.005f;  
    public static bool isshakeCamera = false;

    void Start()
    {
        shakeTime = 3f;
        fps = 20;
        frameTime = 0.03f;
        shakeDelta = 0.005f;  
    }
	// Update is called once per frame
    void Update()  
    {  
        if(isshakeCamera && shakeTime > 0)  
        {  
            shakeTime -= Time.deltaTime;//震动结束  
            if (shakeTime <= 0)  
            {
                cam.rect = new Rect(0, 0, 1, 1);
                isshakeCamera = false; 
                shakeTime = 3f;
                fps = 20;
                frameTime = 0.03f;
                shakeDelta = 0.005f;  
            }  
            else  
            {  
                frameTime += Time.deltaTime;  
                if (frameTime > 1.0 / fps)  //开始震动  
                {
                    frameTime = 0;
                    // Random.value * 5 - 1 spans -1 to 4, so the offsets range from -0.005 to 0.02
                    // of the screen.
                    cam.rect = new Rect(shakeDelta * (-1 + Random.value * 5), shakeDelta * (-1 + Random.value * 5), 1, 1);  
                    
                }  
            }  
       }  
    }
}
