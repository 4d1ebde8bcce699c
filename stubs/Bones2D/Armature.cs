// Stand-in for Bones2D (Armature): a 2D skeleton component that plays through its Animator and remembers the texture put on each sprite mesh; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Bones2D
{
    public class Armature : MonoBehaviour
    {
        private Dictionary<string, Texture2D> m_meshTextures = new Dictionary<string, Texture2D>();

        /// <summary>
        /// The Animator on the armature's own GameObject.
        /// </summary>
        public Animator animator
        {
            get { return GetComponent<Animator>(); }
        }

        public void ChangeSpriteMesh(string spriteMeshName, Texture2D texture, Material mat, bool useMaterialBlock)
        {
            m_meshTextures[spriteMeshName] = texture;
        }
    }
}
