/*
 * Holds one promoted item: its text and link fields, an icon texture, and portrait and landscape
 * insert textures. Each texture has a matching Sprite that is built on first read and then cached.
 * Setting a texture clears its cached sprite, so the next read rebuilds the sprite from the new
 * texture. The ready flags report only whether a texture has been set.
 */
using UnityEngine;

namespace BelviNia.EvviTec.TJMiniAd
{
    public class TJDataItem
    {
        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        public bool enable;
        
        /// <summary>
        /// The three textures start as null; the sprite getters rebuild their sprites from whatever
        /// texture is set.
        /// </summary>
        private Texture2D _iconTexture2D;
        private Texture2D _insertTexture2D_portrait;
        private Texture2D _insertTexture2D_landscape;
        
        private Sprite _iconSprite;
        private Sprite _insertSprite_portrait;
        private Sprite _insertSprite_landscape;

        /// <summary>
        /// True once a texture has been assigned, even if its sprite has not been built yet.
        /// </summary>
        public bool isIconReady
        {
            get
            {
                return iconTexture2D != null;
            }
        }

        public bool isInsertReady_portrait
        {
            get
            {
                return insertTexture2D_portrait != null;
            }
        }
        
        public bool isInsertReady_landscape
        {
            get
            {
                return insertTexture2D_landscape != null;
            }
        }

        public Texture2D iconTexture2D
        {
            get
            {
                return _iconTexture2D;
            }
            // Clearing the cached sprite stops a sprite built from the old texture from being
            // returned after the texture changes.
            set
            {
                _iconTexture2D = value;
                _iconSprite = null;
            }
        }
        
        public Texture2D insertTexture2D_portrait
        {
            get
            {
                return _insertTexture2D_portrait;
            }
            set
            {
                _insertTexture2D_portrait = value;
                _insertSprite_portrait = null;
            }
        }
        
        public Texture2D insertTexture2D_landscape
        {
            get
            {
                return _insertTexture2D_landscape;
            }
            set
            {
                _insertTexture2D_landscape = value;
                _insertSprite_landscape = null;
            }
        }
        
        /// <summary>
        /// Builds the sprite once from the whole texture, pivoted at its center. A 128x128 icon
        /// gives Rect(0,0,128,128) with pivot (0.5,0.5), and later reads return that same cached
        /// object.
        /// </summary>
        public Sprite iconSprite
        {
            get
            {
                if (iconTexture2D != null)
                {
                    if (_iconSprite == null)
                    {
                        _iconSprite = Sprite.Create(iconTexture2D, new Rect(0, 0, iconTexture2D.width, iconTexture2D.height), new Vector2(0.5f, 0.5f));
                    }
                    return _iconSprite;
                }
                else
                {
                    // Logs a message and returns null instead of throwing, so callers must check
                    // isIconReady or test the result for null.
                    Debug.Log("icon texture2D 为空");
                    return null;
                }
            }
        }
        
        /// <summary>
        /// Works like iconSprite but uses the portrait insert texture.
        /// </summary>
        public Sprite insertSprite_portrait
        {
            get
            {
                if (insertTexture2D_portrait != null)
                {
                    if (_insertSprite_portrait == null)
                    {
                        _insertSprite_portrait = Sprite.Create(insertTexture2D_portrait, new Rect(0, 0, insertTexture2D_portrait.width, insertTexture2D_portrait.height), new Vector2(0.5f, 0.5f));
                    }
                    return _insertSprite_portrait;
                }
                else
                {
                    Debug.Log("insert texture2D portrait 为空");
                    return null;
                }
            }
        }
        
        /// <summary>
        /// Works like iconSprite but uses the landscape insert texture.
        /// </summary>
        public Sprite insertSprite_landscape
        {
            get
            {
                if (insertTexture2D_landscape != null)
                {
                    if (_insertSprite_landscape == null)
                    {
                        _insertSprite_landscape = Sprite.Create(insertTexture2D_landscape, new Rect(0, 0, insertTexture2D_landscape.width, insertTexture2D_landscape.height), new Vector2(0.5f, 0.5f));
                    }
                    return _insertSprite_landscape;
                }
                else
                {
                    Debug.Log("insert texture2D landscape 为空");
                    return null;
                }
            }
        }

        /// <summary>
        /// The string fields default to empty rather than null, so reading them before they are
        /// filled gives "".
        /// </summary>
        public string id = "";

        public string title = "";

        public string appTitle = "";

        public string appDescription = "";
        public string appCtatext = "";
        
        public string clickUrl = "";

        public string iconUrl = "";

        public string insertUrl_portrait = "";
        
        public string insertUrl_landscape = "";

        public string videoUrl = "";

        public string packages = "";

        /// <summary>
        /// Defaults to URLTYPE.h5 when nothing else is assigned.
        /// </summary>
        public URLTYPE urlType = URLTYPE.h5;
    }
}
