/*
 * Draws the pause overlay on each call. While pauseMenuInit is false, it clears animation control
 * entries 500–508, sets the slide-in counter ApparitionC to 39 and raises the flag. On every call
 * it draws five sprites tagged 500–503 and 505, then steps the counter down.
 */
using UnityEngine;

public partial class GamePlay : MonoBehaviour 
{
    void PauseGame()
    {
        if(pauseMenuInit == false)
        {
            VSAnimation.instance.animControlTAB[500] = 0;
            VSAnimation.instance.animControlTAB[501] = 0;
            VSAnimation.instance.animControlTAB[502] = 0;
            VSAnimation.instance.animControlTAB[503] = 0;
            VSAnimation.instance.animControlTAB[504] = 0;
            VSAnimation.instance.animControlTAB[505] = 0;
            VSAnimation.instance.animControlTAB[506] = 0;
            VSAnimation.instance.animControlTAB[507] = 0;
            VSAnimation.instance.animControlTAB[508] = 0;

            ApparitionC = 39;
            pauseMenuInit = true;
        }

        VSAnimation.instance.NorriliaAnimation (398, 0, 0, 0, false, false, 255, 0, 500, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation (399, 36, 0, 0, false, false, 255, 0, 501, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation (302, 404, 266, 0, false, false, 255, 0, 502, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation (388, 204, 258, 0, false, false, 255, 0, 503, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);
        VSAnimation.instance.NorriliaAnimation (397, 170, 13, 0, false, false, 255, 0, 505, AssetsPipeline.instance.animInfo, AssetsPipeline.instance.sprites);

        // The decrement comes before the clamp, so the counter reads 38, 37 and so on, and from
        // the thirtieth call on it stays at 9.
        ApparitionC--;
        if (ApparitionC < 9) 
        {
            ApparitionC = 9;
        }
    }
}
