/*
 * Moves and turns the camera while the right mouse button is held, and quits on Escape. It also
 * keeps static state that other scripts read: toggle, copied from a UI Toggle, tells LoadPicture
 * whether to save opened images. PicNum holds the index of the picture on show, and ping records
 * which window resolution is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContrronlCam : MonoBehaviour
{
    private float totalAxisX;
    private float totalAxisY;
    public int speed = 5;
    public static int Num = 0;
    public static int PicNum = 0;
    public static bool ping = false;
    public static bool toggle = true;
    public Toggle tog;
    void Update()
    {
        if (Input.GetMouseButton(1))
        {
            float x = (Input.GetAxis("Horizontal") * Time.deltaTime * speed);//获取键盘左右，返回>0/<0 然后乘以时间，乘速度
            float z = (Input.GetAxis("Vertical") * Time.deltaTime * speed);//获取键盘上下，返回>0/<0 然后乘以时间，乘速度
            transform.Translate(x, 0, z);//走起来了
            float axisX = Input.GetAxis("Mouse X");
            float axisY = Input.GetAxis("Mouse Y");


            totalAxisX = totalAxisX + axisX;
            totalAxisY = totalAxisY + axisY;

            // The pitch is clamped on the running total before it is scaled, so with speed 5 the
            // camera tilts at most 18 * 5 = 90 degrees up or down.
            if (totalAxisY < -18)//角度限制
            {
                totalAxisY = -18;
            }
            else if (totalAxisY > 18)
            {
                totalAxisY = 18;
            }

            transform.rotation = Quaternion.Euler(-totalAxisY * speed, totalAxisX * speed, 0);
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    public void ChangeToggle()
    {
       // Because toggle is static, LoadPicture reads the latest choice without needing a reference
       // to this component.
       toggle= tog.isOn;
       print(toggle);
    }
    #region 更换分辨率实现放大缩小显示区域
    /// <summary>
    /// Each call switches the window between 1920x1080 and 1366x768, not fullscreen. The static
    /// ping flag decides which size comes next, so every instance shares it.
    /// </summary>
    public void PingMu()
    {
        //1366*768 1920*1080
        if (!ping)
        {
            Screen.SetResolution(1920, 1080, false);
            ping = true;
        }
        else
        {
            Screen.SetResolution(1366, 768, false);
            ping = false;
        }     
    }
    #endregion
}
