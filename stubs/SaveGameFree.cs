// Stand-in for Save Game Free: each identifier is a JSON file in Application.persistentDataPath.
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        static string PathOf(string identifier) => Path.Combine(Application.persistentDataPath, identifier + ".json");

        public static void Save<T>(string identifier, T obj) => File.WriteAllText(PathOf(identifier), JsonSerializer.Serialize(obj, options));

        public static T Load<T>(string identifier, T defaultValue)
        {
            return File.Exists(PathOf(identifier)) ? JsonSerializer.Deserialize<T>(File.ReadAllText(PathOf(identifier)), options) : defaultValue;
        }
    }
}
