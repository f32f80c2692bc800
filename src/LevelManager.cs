/*
 * Builds each level from a texture, one cube per coloured pixel under a fresh parent, then sizes
 * the camera and sets the player on the start cube. Cubes that must be painted go into
 * groundCubes, which CheckIfLevelCompleted compares with the player colour after every move step.
 * On success it advances and saves the level index and opens the completion screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    [Header(" Managers ")]
    public PlayerController playerController;

    public GameController gameController;

    public CameraController cameraController;

    //level variable
    [Header(" Levels Prefabs ")] private Transform actualGroundParent;

    private int actualLevel;
    
    //terrain parent
    private GameObject tParent;

    [Header(" Sprite Levels ")] public Texture2D[] levels;

    //cube variable
    public GameObject cubePrefab;
    public Material groundMaterial;

    /// <summary>
    /// Ground and start cubes whose colour must match the player's; red cubes are not added.
    /// </summary>
    private List<GameObject> groundCubes;

    [Header(" Diamond ")] public GameObject diamondPrefab;

    void Start()
    {
        groundCubes = new List<GameObject>();
        actualLevel = PlayerPrefs.GetInt("LEVEL");
        SpawnSpriteLevel();
    }

    public void SpawnSpriteLevel()
    {
        int levelIndex = actualLevel;
        // Past the last texture, a random index from 20 to levels.Length - 1 is replayed.
        if (levelIndex >= levels.Length)
        {
            levelIndex = Random.Range(20, levels.Length);
        }

        Texture2D txt = levels[levelIndex];
        //actual points to last ground cube
        Transform lastGroundCube = null;
        
        GameObject terrainParent = new GameObject("Terrain Parent");
        tParent = terrainParent;

        //cameraDistance
        int width = 0;
        // z walks texture columns and x rows; each pixel maps to world x = z - width/2 and z = x -
        // height/2 with integer halving, so a 10-pixel-wide texture spans x -5 to 4.
        for (int z = 0; z < txt.width; z++)
        {
            for (int x = 0; x < txt.height; x++)
            {
                Color pixelColor = txt.GetPixel(z, x);
                Vector3 pos = new Vector3((z - txt.width / 2), 0, (x - txt.height / 2));
                bool isLastPart = false;
                bool isGround = false;

                // Red gives a raised cube at the player's height, black and blue plain ground,
                // green the start; any other colour leaves the cell empty.
                if (pixelColor == Color.red)
                {
                    pos.y = 1;
                }
                else if (pixelColor == Color.black || pixelColor == Color.blue)
                {
                    isGround = true;
                }
                else if (pixelColor == Color.green)
                {
                    isLastPart = true;
                }
                else
                {
                    continue;
                }

                GameObject obj = Instantiate(cubePrefab, pos, Quaternion.identity, terrainParent.transform);

                if (pixelColor == Color.blue)
                {
                    Instantiate(diamondPrefab, pos + (Vector3.up), Quaternion.identity, terrainParent.transform);
                }

                if (isLastPart)
                {
                    // The start cube is already painted, so it counts as done; with several green
                    // pixels the player starts on the last one scanned.
                    obj.transform.SetAsFirstSibling();
                    lastGroundCube = obj.transform;
                    groundCubes.Add(obj);
                    obj.GetComponent<MeshRenderer>().material.color = playerController.playerMeshRenderer.material.color;
                }

                if (isGround)
                {
                    groundCubes.Add(obj);
                    obj.GetComponent<MeshRenderer>().material = groundMaterial;
                }
            }
        }

        //cameraDistance new
        for (int x = 0; x < txt.height; x++)
        {
            int tempWidth = 0;
            for (int z = 0; z < txt.width; z++)
            {
                if (txt.GetPixel(z, x).a > 0)
                {
                    tempWidth++;
                }
            }

            if (tempWidth > width)
            {
                width = tempWidth;
            }
        }

        // Width is the largest count of pixels with alpha above zero in any texture row, whatever
        // their colour; a widest row of 7 gives dir * 6.
        cameraController.ConfigureCamera(width);
        // Needs at least one green pixel, since lastGroundCube stays null otherwise.
        playerController.transform.position = lastGroundCube.position + Vector3.up;
    }

    public void SpawnNextLevel()
    {
        Destroy(tParent);
        SpawnSpriteLevel();
    }

    public bool CheckIfLevelCompleted()
    {
        for (int i = 0; i < groundCubes.Count; i++)
        {
            if (groundCubes[i].GetComponent<MeshRenderer>().material.color !=
                playerController.playerMeshRenderer.material.color)
            {
                return false;
            }
        }

        // An empty list skips the loop and returns true, so the list is cleared here and refilled
        // only by the next spawn.
        groundCubes = new List<GameObject>();
        // LEVEL and actualLevel advance together; the saved value is what Start reads next
        // session.
        GameController.LEVEL++;
        actualLevel++;
        PlayerPrefs.SetInt("LEVEL", actualLevel);
        PlayerPrefs.Save();
        gameController.SetLevelComplete();
        return true;
    }
}
