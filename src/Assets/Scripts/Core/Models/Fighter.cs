/*
 * Holds fighter-related data types: match history records, and a portrait assembled from three
 * stacked image slices. On first access to PortraitTexture, PortraitData loads the Top, Mid and
 * Bot slices from Resources under Portraits by their ImageName. It then caches the combined
 * texture.
 */
using UnityEngine;

public class Fighter
{
    public class HistoryData
    {
        public HistoryData() { }
        public int Date { get; set; }
        public int FightTime { get; set; }
        public string LoserName { get; set; }
        public int NumberOfRounds { get; set; }
        public string WinnerName { get; set; }
        public string WinType { get; set; }
        public int YouWon { get; set; }
    }

    public class PortraitData
    {
        Texture2D portraitTexture = null;

        public PortraitData()
        {
            Top = new PortraitDetailsData();
            Mid = new PortraitDetailsData();
            Bot = new PortraitDetailsData();
        }

        public PortraitDetailsData Top { get; set; }
        public PortraitDetailsData Mid { get; set; }
        public PortraitDetailsData Bot { get; set; }
        public Texture2D PortraitTexture
        {
            get
            {
                // A failed load leaves the field null, so each later read tries loading again.
                if (portraitTexture == null)
                {
                    LoadPortraitTexture();
                }

                return portraitTexture;
            }
        }

        private void LoadPortraitTexture()
        {
            
            Texture2D topTexture = Resources.Load("Portraits/" + Top.ImageName) as Texture2D;
            Texture2D midTexture = Resources.Load("Portraits/" + Mid.ImageName) as Texture2D;            
            Texture2D botTexture = Resources.Load("Portraits/" + Bot.ImageName) as Texture2D;

            // The top and bottom slices are required; without either one the portrait stays null.
            if (topTexture == null || botTexture == null)
                return;
            
            // Without a middle slice, the top sits directly above the bottom. Unity pixel rows
            // start at the bottom, so the bottom slice is written from y = 0.
            if (midTexture == null)
            {
                portraitTexture = new Texture2D(topTexture.width, topTexture.height + botTexture.height);
                for (int x = 0; x < botTexture.width; ++x)
                {
                    for (int y = 0; y < botTexture.height; ++y)
                    {
                        portraitTexture.SetPixel(x, y, botTexture.GetPixel(x, y));
                    }
                }
                for (int x = 0; x < topTexture.width; ++x)
                {
                    for (int y = 0; y < topTexture.height; ++y)
                    {
                        portraitTexture.SetPixel(x, y + botTexture.height, topTexture.GetPixel(x, y));
                    }
                }
            }
            else 
            {
                // Height is the sum of all three slices and width comes from the top slice. For
                // example, slices 64, 32 and 48 tall give 144 rows, with mid starting at row 48
                // and top at row 80.
                portraitTexture = new Texture2D(topTexture.width, topTexture.height + midTexture.height + botTexture.height);
                for (int x = 0; x < botTexture.width; ++x)
                {
                    for (int y = 0; y < botTexture.height; ++y)
                    {
                        portraitTexture.SetPixel(x, y, botTexture.GetPixel(x, y));
                    }
                }
                for (int x = 0; x < midTexture.width; ++x)
                {
                    for (int y = 0; y < midTexture.height; ++y)
                    {
                        portraitTexture.SetPixel(x, y + botTexture.height, midTexture.GetPixel(x, y));
                    }
                }
                for (int x = 0; x < topTexture.width; ++x)
                {
                    for (int y = 0; y < topTexture.height; ++y)
                    {
                        portraitTexture.SetPixel(x, y + botTexture.height + midTexture.height, topTexture.GetPixel(x, y));
                    }
                }
            }
            
            // Apply uploads the SetPixel changes to the GPU; without it the texture would not show
            // them.
            portraitTexture.Apply();
        }
    }

    public class PortraitDetailsData
    {
        public PortraitDetailsData() { }
        public string ImageName { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}
