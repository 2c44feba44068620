// The game's own character kinds and the factory that puts a character model under a scene's root.
using UnityEngine;

namespace TORVILOR
{
    public enum ActorType
    {
        Princess,
        Prince,
    }

    /// <summary>
    /// Puts the bare character model under a root, for the scene to add its own role component
    /// (P001 adds P001PrincessRole / P001PrinceRole). ActorFactory, by contrast, adds the generic
    /// actor component itself, so the two are not interchangeable.
    /// </summary>
    public static class RoleFactory
    {
        private const string PrefabPath = "Entities/Character/Prefab/";

        /// <summary>
        /// Instantiates "Entities/Character/Prefab/Princess" or ".../Prince" as a child of parent
        /// (through WJUtils.InstantiatePrefab) and names it name, or the type's name when name is
        /// empty (P001 looks the model up as the root's child named "Princess"). Returns null when
        /// the prefab is missing.
        /// </summary>
        public static GameObject CreateActor(ActorType type, GameObject parent, string name)
        {
            GameObject role = WJUtils.InstantiatePrefab(PrefabPath + type.ToString(), parent);
            if (role != null)
            {
                role.name = string.IsNullOrEmpty(name) ? type.ToString() : name;
            }
            return role;
        }
    }
}
