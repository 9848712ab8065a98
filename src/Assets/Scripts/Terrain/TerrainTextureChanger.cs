/*
 * Batch tools over every slice of gt. They switch detail meshes between billboard and flat grass
 * rendering, replace every splat texture with targetTexture, and move the paint weight of layer
 * swapFrom onto layer swapTo.
 */
using UnityEngine;


public class TerrainTextureChanger : MonoBehaviour
{
    public GameTerrain gt;
    public int swapFrom;
    public int swapTo;
    public Texture2D targetTexture;


    public void MakeDetailsBillboard()
    {
        Debug.Log("[TerrainTextureChanger] Changing details to billboard rendering.");
        foreach (TerrainSlice slice in gt.terrainSlices)
        {
            var t = slice.terrain;
            // The prototypes array is a copy, so changes take effect only when it is assigned
            // back.
            var dp = t.terrainData.detailPrototypes;

            for (int i = 0; i < dp.Length; i++)
            {
                dp[i].renderMode = DetailRenderMode.GrassBillboard;
            }
            t.terrainData.detailPrototypes = dp;
        }
    }
    public void MakeDetailsFlat()
    {
        Debug.Log("[TerrainTextureChanger] Changing details to flat rendering.");
        foreach (TerrainSlice slice in gt.terrainSlices)
        {

            var t = slice.terrain;
            var dp = t.terrainData.detailPrototypes;

            for (int i = 0; i < dp.Length; i++)
            {
                dp[i].renderMode = DetailRenderMode.Grass;
            }
            t.terrainData.detailPrototypes = dp;
        }
    }



    public void SwapTextures()
    {
        Debug.Log("[TerrainTextureChanger] Changing textures in all of the terrains.");
        foreach (TerrainSlice slice in gt.terrainSlices)
        {
            var t = slice.terrain;
            var sp = t.GetComponent<Terrain>().terrainData.splatPrototypes;
            for (int i = 0; i < sp.Length; i++)
            {
                // Every splat layer of every slice gets the same texture.
                sp[i].texture = targetTexture;
            }
            t.GetComponent<Terrain>().terrainData.splatPrototypes = sp;
        }
    }
    public void SwapSplatMaps()
    {
        Debug.Log("[TerrainTextureChanger] Changing textures in all of the terrains.");
        foreach (TerrainSlice slice in gt.terrainSlices)
        {
            TerrainData terrData = slice.terrain.terrainData;

            // swapFrom and swapTo must be valid layer indexes for this terrain's alphamaps.
            float[,,] alphaMap = terrData.GetAlphamaps(0, 0, terrData.alphamapWidth, terrData.alphamapHeight);

            for (int x = 0; x < terrData.alphamapWidth; x++)
            {
                for (int y = 0; y < terrData.alphamapHeight; y++)
                {
                    // Keeping the larger weight means swapTo is at least as strong as swapFrom
                    // was. Example: weights 0.6 / 0.3 / 0.1 for from / to / other become 0 / 0.6 /
                    // 0.1.
                    alphaMap[x, y, swapTo] = Mathf.Max(alphaMap[x, y, swapFrom], alphaMap[x, y, swapTo]);
                    alphaMap[x, y, swapFrom] = 0f;
                }
            }

            terrData.SetAlphamaps(0, 0, alphaMap);
        }
    }

}
