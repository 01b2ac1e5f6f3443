/*
 * Drives the seasonal scenery from the sun's zoom size: after the base Zoom updates currentSize,
 * size 2 shows spring, size 1 autumn and size 0 winter. Each switch swaps the active season
 * object, leaf colour and visibility, terrain textures, floor colour, particle sets and the ground
 * cube's height. The spring and winter branches run only while their season object is inactive, so
 * repeat zooms at those sizes do nothing, but the autumn branch reapplies on every zoom. Entering
 * winter while treeOperation is at size 2 reveals the bird nest and charge once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SunOperation : Operation
{
    public GameObject spring;
    public GameObject autumn;
    public GameObject winter;
    public Transform groundCubeTra;
    public Renderer[] terrains;
    public GameObject[] Leafes;
    public Texture2D[] terrainTexture;
    public Renderer floorMesh;
    public GameObject[] particleSystems;
    public Operation treeOperation;
    public GameObject birdNest;
    public GameObject charge;

    public override void OnZoom(ZoomType zoomType)
    {
        // Zoom must run first, because every branch below reads the currentSize it updates.
        Zoom(zoomType);
        if (currentSize == 2 && !spring.activeSelf)
        {
            foreach (GameObject item in Leafes)
                item.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetColor("_Color", new Color(1, 1, 1));
            spring.SetActive(true);
            autumn.SetActive(false);
            groundCubeTra.DOMoveY(0, 2);

            foreach (var item in terrains)
                item.material.mainTexture = terrainTexture[0];

            floorMesh.material.SetColor("_Color", new Color(101.0f / 255.0f, 101.0f / 255.0f, 79.0f / 255.0f));
            
            particleSystems[0].SetActive(true); //保证显示正常
            particleSystems[1].SetActive(false);
        }
        else if (currentSize == 1)
        {
            // Autumn lowers the ground cube to -1.7, and spring and winter return it to 0.
            groundCubeTra.DOMoveY(-1.7f, 2);
            autumn.SetActive(true);
            particleSystems[1].SetActive(true);//保证显示正常
            // Zooming in arrives from winter and zooming out arrives from spring, so only the
            // season being left is switched off.
            if (zoomType == ZoomType.In)
            {
                winter.SetActive(false);
                particleSystems[2].SetActive(false);//保证显示正常
            }
            else if (zoomType == ZoomType.Out)
            {
                spring.SetActive(false);
                particleSystems[0].SetActive(false); //保证显示正常
            }

            foreach (GameObject item in Leafes)
            {
                // Zooming in brings back the leaves that winter hid, while zooming out tints them
                // orange instead.
                if (zoomType == ZoomType.In)
                    item.SetActive(true);
                else if (zoomType == ZoomType.Out)
                    item.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetColor("_Color", new Color(1, 106.0f / 255.0f, 0));
            }
            foreach (var item in terrains)
                item.material.mainTexture = terrainTexture[1];

            floorMesh.material.SetColor("_Color", new Color(114.0f / 255.0f , 87.0f / 255.0f , 57.0f / 255.0f));
     
        }
        else if (currentSize == 0 && !winter.activeSelf)
        {

            foreach (GameObject item in Leafes)
                item.SetActive(false);
            winter.SetActive(true);
            autumn.SetActive(false);
            groundCubeTra.DOMoveY(0, 2);

            foreach (var item in terrains)
                item.material.mainTexture = terrainTexture[2];

            floorMesh.material.SetColor("_Color", new Color(145.0f / 255.0f, 145.0f / 255.0f, 145.0f / 255.0f));

            particleSystems[2].SetActive(true); //保证显示正常
            particleSystems[1].SetActive(false);

            // The nest and charge appear only if the tree is at size 2 when winter begins, and
            // only the first time.
            if (treeOperation.currentSize == 2 && !birdNest.activeSelf)
            {
                birdNest.SetActive(true);
                charge.SetActive(true);
            }
        }
    }
}
