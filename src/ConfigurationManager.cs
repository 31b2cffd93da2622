/*
 * Holds a single ConfigurationFile, created and read from
 * ConfigurationFile.getConfigSaveFilePath() on first use, and passes Save, GetValue and SetValue
 * through to it.
 */
namespace Highlighter
{
    class ConfigurationManager
    {
        private ConfigurationFile ConfigFile 
        {
            get {
                // The file is only read on the first access; assigning null through the setter
                // makes the next access build and read a fresh one.
                if (_config == null)
                {
                    _config = new ConfigurationFile();
                    _config.Read(ConfigurationFile.getConfigSaveFilePath());
                }

                return _config;
            }
            set { _config = value; }
        }

        private ConfigurationFile _config = null;

        public void Save(string fileName)
        {
            this.ConfigFile.Save(fileName);
        }
 
        public string GetValue(string name)
        {
            return this.ConfigFile.GetValue(name);
        }

        public void SetValue(string name, string value)
        {
            this.ConfigFile.SetValue(name, value);
        }


    }
}
