using Newtonsoft.Json;
using RoyalDocumentLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LorroFen.BrowserExtensions
{
    public class BrowserPluginCommandProcessor
    {
        private bool _encryption;
        private readonly RoyalStore _store;
        private readonly PasswordCacheManager _passwordCacheManager = new PasswordCacheManager();

        public BrowserPluginCommandProcessor(RoyalStore store)
        {
            _store = store;
        }

        public int PasswordCacheExpiresAfterSeconds
        {
            get => _passwordCacheManager.CacheExpirationTime;
            set => _passwordCacheManager.CacheExpirationTime = value;
        }

        public bool EnableEncryption
        {
            get => _encryption;
            set => _encryption = value;
        }

        public void ExecuteCommand(string jsonRequest, Action<string> callback)
        {
            var response = new BrowserPluginResponse();
            response.ResponseState = ResponseState.Ok;

            BrowserPluginRequest request = null;

            try
            {
                request = JsonConvert.DeserializeObject<BrowserPluginRequest>(jsonRequest);
                response.Type = request.Type;
                response.Id = request.Id;
                if (_store == null)
                {
                    response.ResponseState = ResponseState.Error;
                    response.Message = "Connection with the password file could not be established!";
                }
                else
                {
                    if (request == null || !request.IsValid())
                    {
                        throw new Exception("Command request was invalid!");
                    }

                    try
                    {
                        if (request.Type == CommandType.GetCredentials.ToString())
                        {
                            GetDocuments(request, response);
                        }
                        else if (request.Type == CommandType.SaveCredential.ToString())
                        {
                            UnlockDocument(request, response);
                        }
                        else if (request.Type == CommandType.GenerateCode.ToString())
                        {
                            GetCredential(request, response);
                        }
                    }
                    catch (Exception ex)
                    {
                        response.ResponseState = ResponseState.Error;
                        response.Message = "Command could not be processed!";
                        response.ErrorMessage = ex.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                response.ResponseState = ResponseState.Error;
                response.Message = "Command could not be processed!";
                response.ErrorMessage = ex.ToString();
            }

            try
            {
                var jsonResponse = JsonConvert.SerializeObject(response, Formatting.None);
                callback(jsonResponse);
            }
            catch (Exception)
            {
                callback(String.Empty);
            }
        }

        private void GetCredential(BrowserPluginRequest request, BrowserPluginResponse response)
        {
            object objectValue = null;
            Guid credentialId = Guid.Empty;
            if (!request.Data.ContainsKey(BrowserPluginConstants.CredentialIdKey))
            {
                throw new ArgumentException("Property was missing!", BrowserPluginConstants.CredentialIdKey);
            }

            if (!request.Data.TryGetValue(BrowserPluginConstants.CredentialIdKey, out objectValue) || objectValue as string == null
                || !Guid.TryParse(objectValue as string, out credentialId))
            {
                throw new ArgumentException("Property was invalid!", BrowserPluginConstants.CredentialIdKey);
            }

            var credential = _store.GetRoyalObjectById(credentialId, ObjectScopes.All) as RoyalCredential;
            if (credential == null)
            {
                response.ResponseState = ResponseState.Error;
                response.Message = "Selected folder was not found.";
                response.ErrorCode = ResponseErrorCode.SelectedFolderWasNotFound;
                response.Data = false;
                return;
            }

            if (IsDocumentPasswordProtectedAndNoAccess(credential.Id))
            {
                response.ResponseState = ResponseState.Error;
                response.Message = "Selected folder is password protected and should be unlocked first.";
                response.ErrorCode = ResponseErrorCode.SelectedFolderIsPasswordProtectedAndShouldBeUnlocked;
                response.Data = String.Empty;
                return;
            }

            RoyalDocument document = credential.Document;
            string credentialJson = JsonConvert.SerializeObject(credential.GetBrowserCredential(ToolboxHelper.HashPassword(document)), Formatting.None);
            Guid documentId = document.Id;
            string encryptedCredential = Encrypt(credentialJson, documentId.ToString());
            response.Data = encryptedCredential;
        }

        private string Encrypt(string value, string key)
        {
            string encodedValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
            if (!EnableEncryption)
            {
                return encodedValue;
            }

            var builder = new StringBuilder();
            int keyIndex = 0;
            int valueIndex = 0;
            while (valueIndex < encodedValue.Length)
            {
                char valueChar = encodedValue[valueIndex];
                if (keyIndex >= key.Length)
                {
                    keyIndex = 0;
                }

                char keyChar = key[keyIndex];
                char encryptedChar = (char)(valueChar + keyChar);
                builder.Append(encryptedChar);
                keyIndex += 1;
                valueIndex += 1;
            }

            return String.Concat("enc:", builder.ToString());
        }

        private void UnlockDocument(BrowserPluginRequest request, BrowserPluginResponse response)
        {
            object objectValue = null;
            Guid documentId = Guid.Empty;
            string password = String.Empty;
            if (!request.Data.ContainsKey(BrowserPluginConstants.FolderIdKey))
            {
                throw new ArgumentException("Property was missing!", BrowserPluginConstants.FolderIdKey);
            }

            if (!request.Data.ContainsKey(BrowserPluginConstants.PasswordKey))
            {
                throw new ArgumentException("Property was missing!", BrowserPluginConstants.PasswordKey);
            }

            if (!request.Data.TryGetValue(BrowserPluginConstants.FolderIdKey, out objectValue) || objectValue as string == null
                || !Guid.TryParse(objectValue as string, out documentId))
            {
                throw new ArgumentException("Property was invalid!", BrowserPluginConstants.FolderIdKey);
            }

            password = request.Data[BrowserPluginConstants.PasswordKey] as string;

            var document = _store.GetRoyalObjectById(documentId, ObjectScopes.All) as RoyalDocument;
            if (document == null)
            {
                response.ResponseState = ResponseState.Error;
                response.Message = "Selected folder was not found.";
                response.ErrorCode = ResponseErrorCode.SelectedFolderWasNotFound;
                response.Data = false;
                return;
            }

            bool isUnlocked = IsDocumentPasswordValid(document, password);
            if (isUnlocked)
            {
                _passwordCacheManager.SetPassword(document.Id, password);
            }

            response.Data = isUnlocked;
        }

        private void GetDocuments(BrowserPluginRequest request, BrowserPluginResponse response)
        {
            List<RoyalDocument> documents = _store.Documents;
            List<BrowserPluginDocument> browserPluginDocuments = new List<BrowserPluginDocument>();
            foreach (var document in documents)
            {
                if (document.IsApplicationDocument)
                {
                    continue;
                }

                if (String.IsNullOrEmpty(document.Password) && !String.IsNullOrEmpty(document.EncryptionPassword))
                {
                    continue;
                }

                var credentials = ((RoyalFolder)document).GetRoyalObject<RoyalCredential>(ObjectScopes.All)
                     .OrderBy(c => c.Name);

                List<BrowserPluginCredential> browserPluginCredentials = new List<BrowserPluginCredential>();
                foreach (var credential in credentials)
                {
                    if (credential.Document.RecycleBin.GetRoyalObjects(true, ObjectScopes.All).Contains(credential))
                    {
                        continue;
                    }

                    browserPluginCredentials.Add(credential.GetBrowserCredential());
                }

                var browserPluginDocument = document.GetBrowserDocument();
                browserPluginDocument.Credentials = browserPluginCredentials;
                browserPluginDocument.IsLocked = IsDocumentPasswordProtectedAndNoAccess(document.Id);
                browserPluginDocuments.Add(browserPluginDocument);
            }

            var sortedDocuments = browserPluginDocuments
                 .OrderBy(d => d.IsLocked)
                 .ThenBy(d => d.Name);

            response.Data = sortedDocuments;
        }

        private bool IsDocumentPasswordValid(RoyalDocument document, string password)
        {
            if (document == null)
            {
                return false;
            }

            if (document.Password.Length <= 0)
            {
                _passwordCacheManager.RemovePassword(document);
                return true;
            }

            if (document.IsPasswordValid(password))
            {
                _passwordCacheManager.SetPassword(document, password);
                return true;
            }

            _passwordCacheManager.RemovePassword(document);
            return false;
        }

        private bool IsDocumentPasswordProtectedAndNoAccess(Guid objectId)
        {
            RoyalBase royalObject = _store.GetRoyalObjectById(objectId, ObjectScopes.All);
            if (royalObject == null)
            {
                return true;
            }

            RoyalDocument document = null;
            if (royalObject as RoyalDocument != null)
            {
                document = royalObject as RoyalDocument;
            }
            else
            {
                document = royalObject.Document;
            }

            if (document.Password.Length <= 0)
            {
                _passwordCacheManager.RemovePassword(document);
                return false;
            }

            PasswordCacheEntry cachedPassword = _passwordCacheManager.GetCachedPassword(document);
            if (cachedPassword == null)
            {
                return true;
            }

            return !document.IsPasswordValid(cachedPassword.Password.ToInsecureString());
        }
    }
}
