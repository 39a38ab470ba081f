using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;

/// <summary>
/// the fighters' decor textures (tattoos), loaded once and shared.
/// </summary>
public class DecorPool : SingletonScript<DecorPool>
{
    private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

    public Texture GetTexture(string path)
    {
        Texture texture;
        if (!textures.TryGetValue(path, out texture))
        {
            texture = Resources.Load<Texture>(path);
            textures[path] = texture;
        }
        return texture;
    }
}
