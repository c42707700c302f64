/*
 * Caches sprites by Resources folder: the first LoadAtlasSprite call for a folder loads all its
 * sprites into a name-keyed dictionary that later calls return, and a name missing from it is
 * loaded on its own and added.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CommonWorkFlow.FindPath
{
    /// <summary>
    /// Loads sprite atlases by their Resources folder and keeps them, so each sprite loads once.
    /// </summary>
    public class PPTextureManage : MonoBehaviour
    {
        Dictionary<string, Dictionary<string, Sprite>> m_Atlases = new Dictionary<string, Dictionary<string, Sprite>>();

        public Dictionary<string, Sprite> LoadAtlasSprite(string path)
        {
            if (!m_Atlases.TryGetValue(path, out Dictionary<string, Sprite> atlas))
            {
                atlas = new Dictionary<string, Sprite>();
                foreach (Sprite sprite in Resources.LoadAll<Sprite>(path))
                {
                    // Sprites with the same name overwrite each other, so the last one loaded is
                    // kept.
                    atlas[sprite.name] = sprite;
                }
                m_Atlases[path] = atlas;
            }
            return atlas;
        }

        public Sprite LoadAtlasSprite(string path, string spritename)
        {
            Dictionary<string, Sprite> atlas = LoadAtlasSprite(path);
            if (!atlas.TryGetValue(spritename, out Sprite sprite))
            {
                // A miss is stored even when Resources.Load returns null, so the same lookup is
                // not repeated.
                sprite = Resources.Load<Sprite>(path + "/" + spritename);
                atlas[spritename] = sprite;
            }
            return sprite;
        }
    }
}
