/*
 * Renders a rectangular world area from above with an orthographic camera, one chunk at a time,
 * and writes each chunk to its own PNG file. StartRendering launches the RenderMap coroutine,
 * which moves the camera over each chunk centre and calls Render. OnPostRender then reads the
 * render texture into mapTexture and saves it via SaveToFile, and after the end of the frame it
 * sets chunkReady so RenderMap can go on. The xChunk and yChunk fields are shared with SaveToFile,
 * which uses them to name each file. isRendering blocks overlapping runs and also gates
 * OnPostRender.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;


public class MapToFileRenderer : MonoBehaviour
{
    /// <summary>
    /// Prefix for each saved image; SaveToFile appends _yChunk_xChunk.png and writes the file under
    /// MapImages.
    /// </summary>
    public string fileName = "RenderedMap";
    public int chunkWidth = 512;
    public int chunkHeight = 512;
    /// <summary>
    /// World Y height at which the camera hovers while it looks straight down.
    /// </summary>
    public int renderHeight = 800;
    /// <summary>
    /// World X and Z bounds of the area to capture; RenderMap derives the chunk grid from them.
    /// </summary>
    public float xMin = 0;
    public float xMax = 1000;
    public float zMin = 0;
    public float zMax = 1000;
    public LayerMask renderLayers = 1;
    public bool displayRenderStatus = true;

    private Camera mapCamera;
    /// <summary>
    /// Must be assigned before StartRendering; its width and height set the size of mapTexture and
    /// of every PNG.
    /// </summary>
    public RenderTexture renderTexture;
    private Texture2D mapTexture;
    private bool isRendering = false;
    private int chunksToRender = 0;
    private int currentChunk = 0;
    /// <summary>
    /// Set false by RenderMap before each Render and true by OnPostRender; the coroutine polls it
    /// between chunks.
    /// </summary>
    private bool chunkReady = false;
    private int xChunk = 0;
    private int yChunk = 0;

    void Start()
    {
        // Reuses a Camera on this object or adds one, then disables it so it renders only when
        // Render is called explicitly.
        if (mapCamera == null)
        {
            mapCamera = gameObject.GetComponent<Camera>();
            if (mapCamera == null) mapCamera = gameObject.AddComponent<Camera>();
        }
        mapCamera.enabled = false;
    }

    void CleanUp()
    {
        mapCamera.targetTexture = null;
        Destroy(mapTexture);
        mapTexture = null;
    }

    public void StartRendering()
    {
        // One run at a time; a second call while busy does nothing, apart from a warning in debug
        // builds.
        if (!isRendering)
        {
            isRendering = true;
            StartCoroutine(RenderMap());
        }
        else if (Debug.isDebugBuild)
        {
            Debug.LogWarning("MapToFileRenderer is already working. Please wait.");
        }
    }

    IEnumerator RenderMap()
    {
        // Determine how many chunks to cut orthographic camera render into
        float xSize = xMax - xMin;
        float zSize = zMax - zMin;
        // Example: xMin 0, xMax 1000, chunkWidth 512 gives 1000/512 = 1.95, which rounds up to 2
        // chunks; a partial last chunk is still captured at full size.
        int xChunksToRender = (int)Mathf.Ceil(xSize / chunkWidth);
        int yChunksToRender = (int)Mathf.Ceil(zSize / chunkHeight);
        // xStart is xMin plus half a chunk (chunkWidth / 2 is integer division), e.g. 0 + 256 =
        // 256. yStart is the centre of the top row: zMin 0 with 2 rows of 512 gives 1024 - 256 =
        // 768.
        int xStart = (int)(chunkWidth * (xMin / chunkWidth) + chunkWidth / 2);
        int yStart = (int)(chunkHeight * (zMin / chunkHeight) + (yChunksToRender * chunkHeight - chunkHeight / 2));
        chunksToRender = xChunksToRender * yChunksToRender;
        currentChunk = 0;

        // Set up final map texture
        mapTexture = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.RGB24, false);

        // Set up the orthographic camera
        mapCamera.isOrthoGraphic = true;
        mapCamera.depth = 0;
        mapCamera.cullingMask = renderLayers;
        // orthographicSize is half the smaller chunk side; for 512x512 chunks it is 256, so the
        // view spans exactly 512 world units each way.
        mapCamera.aspect = (float)chunkWidth / chunkHeight;
        mapCamera.orthographicSize = Mathf.Min(chunkWidth, chunkHeight) / 2;
        mapCamera.targetTexture = renderTexture;
        // Pitching 90 degrees about X points the camera straight down with image up along world
        // +Z.
        gameObject.transform.localEulerAngles = new Vector3(90, 0, 0);

        // Iterate through the total area to render in world coordinates.
        for (yChunk = 0; yChunk < yChunksToRender; yChunk++)
        {
            for (xChunk = 0; xChunk < xChunksToRender; xChunk++)
            {
                chunkReady = false;
                float xCenter = xStart + xChunk * chunkWidth;
                // yCenter drops one chunk per row, so row 0 is the strip with the highest Z.
                float yCenter = yStart - yChunk * chunkHeight;
                gameObject.transform.position = new Vector3(xCenter, renderHeight, yCenter);
                mapCamera.Render();
                // Holds the loop until OnPostRender has saved this chunk, so xChunk and yChunk
                // still name the file being written.
                while (!chunkReady)
                {
                    // Wait to load next map chunk until this one is finished
                    yield return new WaitForSeconds(0.0f);
                }
                currentChunk += 1;
                // Example: after chunk 1 of 4 this reports 25.
                if (displayRenderStatus) Debug.Log("Map To File Rendering is " + (100.0f * ((float)currentChunk / chunksToRender)) + "% done.");

            }
        }
        // Detaches the render texture and destroys mapTexture; the next run creates a fresh
        // texture.
        CleanUp();
        isRendering = false;
    }

    IEnumerator OnPostRender()
    {
        // Renders outside a run are ignored.
        if (isRendering)
        {
            // ReadPixels reads from the active render texture, so it is bound before the read and
            // unbound afterwards.
            RenderTexture.active = renderTexture;
            // Read screen contents into the texture
            mapTexture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
            mapTexture.Apply();
            SaveToFile();
            RenderTexture.active = null;
            yield return new WaitForEndOfFrame();
            // Releases the wait loop in RenderMap.
            chunkReady = true;
        }
    }

    void SaveToFile()
    {
        byte[] bytes = mapTexture.EncodeToPNG();
        // A relative path, so it resolves against the process working directory.
        bool directoryExists = System.IO.Directory.Exists("MapImages");
        if (!directoryExists)
        {
            System.IO.Directory.CreateDirectory("MapImages");
        }
        // FileMode.Create overwrites any file of the same name left by an earlier run.
        var file = File.Open("MapImages/" + fileName + "_" + yChunk + "_" + xChunk + ".png", FileMode.Create);
        var binary = new BinaryWriter(file);
        binary.Write(bytes);
        file.Close();
    }
}
