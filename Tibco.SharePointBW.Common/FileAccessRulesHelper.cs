/*
 * Grants extra Windows ACL rights on files and folders by reading a file's or directory's access
 * control list, adding one allow rule, and writing the list back, so existing entries are kept.
 * Two methods give Modify on a file to the Everyone group, one by well-known SID and one by
 * account name. A third creates a folder and gives LocalService full control. Each method catches
 * every exception and only prints its message to the console, so callers never learn whether the
 * rule was applied.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Tibco.SharePointBW.Common
{
    public class FileAccessRulesHelper
    {
        /* *
         * use sid to auth everyone has permission
         */
        public static void AddWriteRightsToEveryoneUseSID(string filename)
        {
            try
            {
                // WorldSid is the well-known Everyone group; the domain argument may be null for
                // this kind of SID.
                SecurityIdentifier identifier = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

                FileSystemAccessRule fileSystemAccessRule = new FileSystemAccessRule(identifier,FileSystemRights.Modify, AccessControlType.Allow);
                
                // The ACL is read, changed and written back in that order; writing a fresh
                // FileSecurity instead would drop the file's existing entries.
                FileSecurity fileSecurity = File.GetAccessControl(filename);
                fileSecurity.AddAccessRule(fileSystemAccessRule);
                
                File.SetAccessControl(filename, fileSecurity);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public static void AddWriteRightsToEveryone(string fileName)
        {
            try
            {
                FileSecurity fileSecurity = File.GetAccessControl(fileName);
                // Same as the SID version, except the Everyone account is resolved by name.
                fileSecurity.AddAccessRule(new FileSystemAccessRule("Everyone", FileSystemRights.Modify, AccessControlType.Allow));
                File.SetAccessControl(fileName, fileSecurity);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }


        /// <summary>
        //设置文件夹完全访问权限
        /// </summary>
        /// <param name="targetDirectory">文件夹路径</param>
        public static void CreateWithFullAccess(string targetDirectory)
        {
            try
            {
                // Only a directory this call creates gets the rule; an existing directory is left
                // unchanged.
                if (!Directory.Exists(targetDirectory))
                {
                    Directory.CreateDirectory(targetDirectory);

                    // The three-argument FileSystemAccessRule has no inheritance flags, so the
                    // FullControl grant covers the directory itself and not files later created
                    // inside it.
                    DirectoryInfo directoryInfo = new DirectoryInfo(targetDirectory);

                    //获取描述对象 
                    SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.LocalServiceSid, null);

                    //创建访问规则对象
                    DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();

                    //为访问规则对象添加行为
                    directorySecurity.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.FullControl, AccessControlType.Allow));

                    //设置文件夹的访问规则
                    directoryInfo.SetAccessControl(directorySecurity);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
