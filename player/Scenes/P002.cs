using System.Linq;
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// The royal dinner: the UI Root (camera, the heart points, the emotion box with its six
    /// emotions and finger hint, CurrentUI) and the Art: the camera and its spots, the table and
    /// chair, Role1 (the couple sitting down) and Role2 (the eating rig, hidden until dinner
    /// begins, whose roots carry the colliders the food is dragged to), and the Food: the plates,
    /// the spoons, the drinks and the dishes. Also the food and drink prefabs the scene and the
    /// roles load, and the roles' animator controllers: the states their scripts drive, with the
    /// clips' events (eat, drink, toast, camera, chair, finger effects) that call back into them.
    /// </summary>
    public static class P002
    {
        const string Items = "Entities/Items/Prefab/P002/";

        /// <summary>The dishes on the table: name (also the prefab a refill loads), type and count.</summary>
        static readonly (string name, FoodItem.FoodType type, int count)[] Dishes =
        {
            ("P002_PR_Food_02", FoodItem.FoodType.Cakes, 3),
            ("P002_PR_Food_04", FoodItem.FoodType.Fruits, 3),
        };

        /// <summary>Where the eating rig's roots sit; the art camera looks at them along +z.</summary>
        static readonly Vector3 PrincessAt = new Vector3(-1f, 1f, 0f);
        static readonly Vector3 PrinceAt = new Vector3(1f, 1f, 0f);

        const string Animations = "Entities/Character/Animation/";

        /// <summary>
        /// The "Dinner" values the roles set, each a state with its clip: length and events
        /// (time, receiver on the role's own object, which holds the Animator). 101 is the idle
        /// the random poses start from.
        /// </summary>
        static readonly (int value, float length, (float, string)[] events)[] PrincessDinner =
        {
            (101, 2f, new (float, string)[0]),
            (1, 3f, new (float, string)[0]),
            (2, 3f, new (float, string)[0]),
            (3, 4f, new[] { (0.5f, "OnCameraInHandShow"), (3.5f, "OnCameraInHandHide") }),
            (4, 3.5f, new[] { (0.4f, "OnPlayCheersAniBegin"), (1.2f, "OnPlayCheersDrinkAni"), (3f, "OnPlayCheersAniEnd") }),
            (5, 3f, new (float, string)[0]),
            (6, 3f, new (float, string)[0]),
            (7, 3f, new (float, string)[0]),
            (201, 4f, new[] { (0.6f, "OnDrinkBegin"), (3.4f, "OnDrinkEnd") }),
            // The dish shrinks for 4 s from 0.5 s after EatBegin (FoodItem.EatFoodAnimation).
            (202, 5.833f, new[] { (0.8f, "EatBegin"), (5.3f, "EatEnd") }),
            (301, 3f, new (float, string)[0]),
            (302, 3f, new (float, string)[0]),
        };

        static readonly (int value, float length, (float, string)[] events)[] PrinceDinner =
        {
            (101, 2f, new (float, string)[0]),
            (1, 4f, new[] { (0.6f, "OnPlayFirstEffect"), (0.9f, "OnPlaySecondEffect"), (3f, "OnStopFirstEffect"), (3.3f, "OnStopSecondEffect") }),
            (2, 3f, new (float, string)[0]),
            (3, 3f, new (float, string)[0]),
            (4, 3.5f, new[] { (0.4f, "OnPlayCheersAniBegin"), (1.2f, "OnPlayCheersDrinkAni"), (3f, "OnPlayCheersAniEnd") }),
            (5, 3f, new (float, string)[0]),
            (6, 3f, new (float, string)[0]),
            (7, 3f, new (float, string)[0]),
            (8, 2f, new (float, string)[0]),
            (201, 4f, new[] { (0.6f, "OnDrinkBegin"), (3.4f, "OnDrinkEnd") }),
            (202, 5.833f, new[] { (0.8f, "EatBegin"), (5.3f, "EatEnd") }),
            (301, 3f, new (float, string)[0]),
            (302, 3f, new (float, string)[0]),
        };

        public static void Register()
        {
            Player.RegisterAsset(Animations + "PrincessDinner", Controller("princess", "Dinner", PrincessDinner));
            Player.RegisterAsset(Animations + "PrinceDinner", Controller("prince", "Dinner", PrinceDinner));
            // The prince slides his chair as he sits down; the dinner pose puts it back (PlayEatAni).
            Player.RegisterAsset(Animations + "PrinceToSit", Controller("prince", "Sit", new[] { (1, 3f, new[] { (1f, "OnChairMove") }) }));
            Player.RegisterScene("P002", Build);
            foreach (var dish in Dishes)
            {
                var d = dish;
                Player.RegisterPrefab(Items + d.name, () => Food(d.name, d.type));
            }
            Player.RegisterPrefab(Items + "P002_PR_Food_01", () => Drink("P002_PR_Food_01"));
            Player.RegisterPrefab(Items + "P002_PR_Food_03", () => Drink("P002_PR_Food_03"));
            Player.RegisterPrefab("Entities/Items/Prefab/P002_PR_Camera", () => Host.Build.Node("P002_PR_Camera"));
        }

        static void Build()
        {
            BuildUI();
            BuildArt();
            P002Scene scene = Host.Build.Node("PBase", null, typeof(P002Scene)).GetComponent<P002Scene>();
            scene.mCurve = AnimationCurve.Linear(0, 0, 1, 1);
        }

        static void BuildUI()
        {
            GameObject root = Host.Build.UIRoot();
            Host.Build.UI("point01", root);
            Host.Build.UI("point02", root);
            Host.Build.UI("CurrentUI", root);

            // The emotions emotion01..06: the number after the '0' is the interaction's index.
            GameObject box = Host.Build.UI("EmotionBox", root);
            for (int i = 1; i <= 6; i++)
            {
                GameObject item = Host.Build.UI("emotion0" + i, box);
                EmotionItem emotion = item.AddComponent<EmotionItem>();
                emotion.index = i;
                emotion.mNormalBtn = Prefabs.Common.Button(item, "normal");
                emotion.mSelectedBtn = Prefabs.Common.Button(item, "selected");
                item.SetActive(false);
            }
            Host.Build.Finger(box);
            box.AddComponent<EmotionBox>();
        }

        static void BuildArt()
        {
            GameObject art = Host.Build.Node("Art");
            Vector3 eye = new Vector3(0f, 1f, -5f);
            Host.Build.MainCamera(art, eye).fieldOfView = 20f;
            Host.Build.Node("SitCameraPos", art).transform.localPosition = eye + new Vector3(0f, 0.2f, 1f);
            Host.Build.Node("NormalPos", art).transform.localPosition = eye;
            Host.Build.Node("TakePhotoPos", art).transform.localPosition = eye + new Vector3(0.5f, 0f, 1f);
            Host.Build.Node("PrincessPos", art).transform.localPosition = eye + new Vector3(-0.5f, 0f, 1f);
            Host.Build.Finger3D(art);
            // The table the dishes stand on, between the roles, and the Floor below them.
            BoxCollider table = Host.Build.Node("P002_BU_Dininghall_Table", art, typeof(MeshRenderer)).AddComponent<BoxCollider>();
            table.center = new Vector3(0f, 0.215f, -1f);
            table.size = new Vector3(1.5f, 0.43f, 2.5f);
            BoxCollider floor = Host.Build.Add<BoxCollider>(art, "Floor");
            floor.center = new Vector3(0f, -0.5f, 0f);
            floor.size = new Vector3(20f, 1f, 20f);
            Host.Build.Node("P002_BU_Dininghall_Chair_01", art);

            // Role1: the couple as they sit down.
            GameObject role1 = Host.Build.Node("Role1", art);
            Princess(Host.Build.Node("PrincessRoot", role1));
            Prince(Host.Build.Node("PrinceRoot", role1));

            // Role2: the eating rig; the food is dragged onto its roots' boxes (layer Player).
            GameObject role2 = Host.Build.Node("Role2", art);
            RoleRoot(role2, "PrincessRoot", PrincessAt);
            RoleRoot(role2, "PrinceRoot", PrinceAt);
            role2.SetActive(false);

            BuildFood(art);
        }

        static void RoleRoot(GameObject parent, string name, Vector3 at)
        {
            BoxCollider box = Host.Build.Add<BoxCollider>(parent, name);
            box.transform.localPosition = at;
            box.size = new Vector3(1.2f, 2f, 1f);
            box.gameObject.layer = LayerMask.NameToLayer("Player");
        }

        static void BuildFood(GameObject art)
        {
            GameObject food = Host.Build.Node("Food", art);
            food.transform.localPosition = new Vector3(0f, 0.5f, -2f);
            foreach (string plate in new[] { "PrincessPlate", "PrincePlate" })
            {
                Host.Build.Node(plate, food, typeof(MeshRenderer), typeof(P002SetShader));
            }
            foreach (string spoon in new[] { "PrincessSpoon", "PrinceSpoon" })
            {
                GameObject holder = Host.Build.Node(spoon, food, typeof(MeshRenderer), typeof(P002SetShader));
                Host.Build.Node("location_spoon", holder);
            }
            float x = -0.6f;
            foreach (var dish in Dishes)
            {
                for (int i = 0; i < dish.count; i++)
                {
                    Place(food, Food(dish.name, dish.type), ref x);
                }
            }
            Place(food, Drink("P002_PR_Food_01"), ref x);
            Place(food, Drink("P002_PR_Food_03"), ref x);
        }

        static void Place(GameObject food, GameObject item, ref float x)
        {
            item.transform.SetParent(food.transform, false);
            item.transform.localPosition = new Vector3(x, 0f, 0f);
            x += 0.15f;
        }

        /// <summary>
        /// A dish: on layer Food, with its collider, the drag and its rigidbody, and the
        /// "Collision" point whose screen spot decides who it is dragged to.
        /// </summary>
        static GameObject Food(string name, FoodItem.FoodType type)
        {
            GameObject root = Dish(name);
            root.AddComponent<FoodItem>().foodType = type;
            return root;
        }

        /// <summary>A drink: a dish whose cup "location_food" goes to the hand, its glass as child 0.</summary>
        static GameObject Drink(string name)
        {
            GameObject root = Dish(name);
            root.AddComponent<Animator>();
            GameObject cup = Host.Build.Node("location_food", root);
            Host.Build.Node("glass", cup, typeof(MeshRenderer));
            root.AddComponent<DrinkFood>().foodType = FoodItem.FoodType.Juice;
            return root;
        }

        static GameObject Dish(string name)
        {
            GameObject root = Host.Build.Node(name, null, typeof(MeshRenderer), typeof(MeshCollider), typeof(Rigidbody), typeof(DragRigidBody));
            // Its collider is a dish's size, as wide as the gap between dishes (no mesh is a unit box).
            root.GetComponent<MeshCollider>().sharedMesh = Host.Build.Box(Vector3.one * 0.12f);
            root.layer = LayerMask.NameToLayer("Food");
            Host.Build.Node("Collision", root);
            return root;
        }

        // ------------------------------------------------------------------ the couple

        static RuntimeAnimatorController Controller(string role, string parameter, (int value, float length, (float, string)[] events)[] states)
        {
            return Host.Build.Controller(parameter, null, states.Select(s => (s.value == 101 ? role + "_residle" : role + "_" + parameter.ToLowerInvariant() + s.value, s.value, s.length, s.events)));
        }

        static void Princess(GameObject parent)
        {
            GameObject libby = Prefabs.Roles.PrincessBody(parent, "Princess");
            GameObject bones = libby.transform.Find("Bip001").gameObject;
            GameObject left = Host.Build.Node("Bip001_L_Hand", bones);
            Host.Build.Node("location_water", left);
            GameObject right = Host.Build.Node("Bip001_R_Hand", bones);
            Host.Build.Node("location_spoon", right);
            Host.Build.Node("location_water01", right);
            Host.Build.Node("location_hair", bones);
            libby.AddComponent<BlinkEye>();
            libby.AddComponent<P002PrincessRole>();
        }

        static void Prince(GameObject parent)
        {
            // The body: the skin's textures go on the head's three materials.
            GameObject ayr = Prefabs.Roles.PrinceBody(parent, "Prince", Prefabs.Roles.PrinceHead);
            GameObject bones = ayr.transform.Find("Bip002").gameObject;
            GameObject left = Host.Build.Node("Bip002_L_Hand", bones);
            Host.Build.Node("Bip002_L_Finger0", left);
            GameObject right = Host.Build.Node("Bip002_R_Hand", bones);
            Host.Build.Node("Bip002_R_Finger0", right);
            Host.Build.Node("location_spoon", right);
            Host.Build.Node("location_water", right);
            ayr.AddComponent<BlinkEye>();
            ayr.AddComponent<P002PrinceRole>();
        }
    }
}
