/*
 * Keeps a list of panoramic textures and shows one of them on a shared material. At start it loads
 * every JPG and PNG file in the persistent data folder. A file dialog can add one more image,
 * which is downloaded in a WWW coroutine and shown at once. When ContrronlCam.toggle is set, that
 * image is also saved to the folder, so later starts load it. Each texture is named after its list
 * index, and ChangePic uses that name to find the current picture before stepping with
 * wrap-around.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.IO;
using System.Windows.Forms;
using Application = UnityEngine.Application;

public class LoadPicture : MonoBehaviour
{
    private Texture2D img;
    public Material sphere;
    private List<Texture2D> list = new List<Texture2D>();
    private string[] files = new string[] { };//读数据
    public string nam;
    void Start()
    {
        Load();
    }
    #region 加载图片
    void Load()
    {
        List<string> picturesPath = new List<string>();
        string filters = "*.JPG|*.PNG";
        string[] patterns = filters.Split('|');
        for (int i = 0; i < patterns.Length; i++)
        {
            string pattern = patterns[i];
            // Substring(1) drops the asterisk, so "*.JPG" becomes ".JPG", and this is matched
            // against the end of each path without regard to case.
            files = System.Array.FindAll(Directory.GetFiles(Application.persistentDataPath), f => f.EndsWith(pattern.Substring(1), System.StringComparison.OrdinalIgnoreCase));
            for (int n = 0; n < files.Length; n++)
            {
                picturesPath.Add(files[n]);
            }
        }
        
        for (int n = 0; n < picturesPath.Count; n++)
        {
            Texture2D t = new Texture2D(100, 100);
            t.LoadImage(getImageByte(picturesPath[n]));
            // The name equals the index the texture gets in list. ChangePic relies on this to find
            // which picture is on show.
            t.name = (list.Count).ToString();
            list.Add(t);
        }
        // The first picture is set only when the material has no texture, so a texture assigned
        // beforehand stays.
        if (sphere.mainTexture == null && list.Count > 0)
            //第一张图片
            sphere.mainTexture = list[0];
    }
    private static byte[] getImageByte(string imagePath)
    {
        FileStream stream = new FileStream(imagePath, FileMode.Open);
        byte[] imgByte = new byte[stream.Length];
        stream.Read(imgByte, 0, imgByte.Length);
        stream.Close();
        return imgByte;//返回IO流图片
    }
    #endregion


    #region 更换图片
    public void addhead()
    {
        OpenFileDialog openFile = new OpenFileDialog()
        {
            Title = "请选择全景图片",
            Multiselect = false,//是否多选文件
            Filter = "图片文件(*.jpg,*.png)|*.jpg;*.png;"
        };

        if (openFile.ShowDialog() == DialogResult.OK)
        {
            StartCoroutine(GetTexture("file://" + openFile.FileName));
            string[] fileString = openFile.FileName.Split('\\', '/');
            // nam is set after StartCoroutine returns. The coroutine yields on the download before
            // it saves, so the saved file gets this name.
            nam = fileString[fileString.Length - 1];
        }
    }
    IEnumerator GetTexture(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.isDone && www.error == null)
        {
            img = www.texture;
            sphere.mainTexture = img;
            byte[] bytes = img.EncodeToPNG();

            img.name = (list.Count).ToString();
            list.Add(img);
            if (ContrronlCam.toggle == true)
            {
                File.WriteAllBytes(Application.persistentDataPath + "/" + nam, bytes);
            }
        }
    }

    #endregion

    #region 点击切换图片
    public void ChangePic(string str)
    {
        if (list.Count == 0)
            return;
        // Every entry is scanned, so PicNum ends at the last index whose name matches. If nothing
        // matches, PicNum keeps its previous value.
        for (int i = 0; i < list.Count; i++)
        {
            print(sphere.mainTexture.name + " " + list[i].name);//输出材质球上图片的name值;
            if (sphere.mainTexture.name == list[i].name)//判断材质球图片name值是否等于相册里图片的name值
            {
                ContrronlCam.PicNum = i;//让相册里的索引等于材质球图片name值
            }
        }
        // Any value other than "R" steps back. With three pictures and PicNum 2, "R" wraps to
        // list[0]; with PicNum 0, stepping back shows list[2].
        if (str == "R")
        {
            if (ContrronlCam.PicNum < list.Count - 1)
            {
                sphere.mainTexture = list[ContrronlCam.PicNum + 1];
            }
            else
            {
                sphere.mainTexture = list[0];
            }
        }
        else
        {
            if (ContrronlCam.PicNum > 0)
            {
                sphere.mainTexture = list[ContrronlCam.PicNum - 1];
            }
            else
            {
                sphere.mainTexture = list[list.Count - 1];
            }
        }
    }
    #endregion
}
