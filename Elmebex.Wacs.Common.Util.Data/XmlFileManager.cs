/*
 * Keeps three XML settings documents as string values under per-user registry keys instead of as
 * files, and offers element and attribute reads and edits on them. The path argument only chooses
 * which key to use, by looking for a known file name inside it. Each public call opens the key, or
 * creates it and seeds a default document when it is absent, parses the whole stored string into
 * an XmlDocument and works on it in memory. For edits it then serializes the whole document back
 * to the same value. Only ApplicationName, which forms every key path, carries over between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

using Microsoft.Win32;

namespace Elmebex.Wacs.Common.Util.Data
{
    /// <summary>
    /// Keeps no open handles or parsed documents between calls, since each method reopens its key.
    /// Two instances with the same ApplicationName therefore read and write the same stored
    /// documents.
    /// </summary>
    public sealed class XmlFileManager
    {
        /// <summary>
        /// Public and writable, and read on every call to build the key path. Changing it makes
        /// later calls use a different set of keys, and each of those is seeded with its default
        /// document on first use.
        /// </summary>
        public string ApplicationName = "Wisenet Access";

        // Registry에 파일 이름
        public readonly string SAMS_FILE_KEY = "file"; // StarWatch, WatchStation, WEB :  config.xml, client.xml, Chart.xml
        public readonly string SAMS_AUTO_SYNC_KEY = "AutoSync"; // StarWatch : Autosync 기능에 대한 체크 값이다.
        public readonly string SAMS_AUTO_SYNC_DVR_KEY = "AutoSyncDVR"; // StarWatch : Autosync 기능에 대한 체크 값이다.
        public readonly string SAMS_LAST_USER = "LastLoginId"; // StarWatch : 마지막에 로그인한 User 이다.

        // Registry에 기본 파일 이름
        // StarWatch, WatchStation, WEB :  config.xml, client.xml, Chart.xml

        private static readonly string _configDefaultXml = @"<?xml version=""1.0""?>
                <setup>
                     <server host=""127.0.0.1"" port = ""8080""/>
                    <database type=""MSSQL.v9"" host=""(local)\SAMS"" name="""" user=""sa"" password="""" />
                    <application system=""1"" language=""ENG_LANG"" tooltipdelaytime=""5"" />
                    <sites>
                        <site id=""1"" password=""hT+Omg4SdVA="" connect=""true"" />
                    </sites>
                    <dvrs>
                    </dvrs>
                    <bio system=""1"" biometric=""1"" />
                    <systemtask isnotview=""false"" />
                    <regreader comport=""COM1"" comspeed=""9600"" comparity=""N"" comdatabits=""8"" comstopbits=""1"" />
                    <lockmode settime=""10"" isuse=""false"" />
                    <reconncommunication isuse=""true"" settime=""15"" />
                    <saveid use=""true"" userid=""admin"" />
                    <mustering autoprint=""0"" />
                    <autorefresh use=""1"" />
                </setup>
            ";

        /// <summary>
        /// Like the config default above, this string starts directly with the XML declaration. A
        /// declaration preceded by any whitespace makes LoadXml fail, and reads would then see an
        /// empty document. The empty containers such as events, planpriority and Layouts matter:
        /// the SetElement overloads that need an existing parent find one here instead of doing
        /// nothing.
        /// </summary>
        private static readonly string _clientDefaultXml = @"<?xml version=""1.0"" encoding=""UTF-16""?>
                <client>
                    <events>
                    </events>
                    <LocalStoreMgmt>
                        <mgmt id=""SINFO"" recpath="""" imgpath="""" incplay=""0"" imgext=""0"" />
                    </LocalStoreMgmt>
                    <planpriority>
                    </planpriority>
                    <planpriority_admin>
                    </planpriority_admin>
                    <fonts>
                        <font id=""main"" fontnm=""Tahoma"" />
                        <font id=""report"" fontnm=""Arial"" />
                    </fonts>
					<Layouts>

					</Layouts>
                </client>
            ";

        /// <summary>
        /// Seeded into the chart key the same way as the other defaults. Each member element
        /// carries a name attribute, so the search overloads can pick one out, for example
        /// GetElement(path, "member", "name", value).
        /// </summary>
        private static readonly string _chartDefaultXml = @"<?xml version=""1.0""?>
                <doc>
                    <assembly>
                        <name>Chart</name>
                    </assembly>
                    <members>
                        <member name=""T:STARWATCH_LITE.Controls.Chart"">
                            <summary>CHART</summary>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.#ctor"">
                            <summary>생성자</summary>
                        </member>
                        <member name=""F:STARWATCH_LITE.Controls.Chart.HT_HCaptions"">
                            <summary>가로 하단 캡션 컬렉션</summary>
                        </member>
                        <member name=""F:STARWATCH_LITE.Controls.Chart._HGap"">
                            <summary>가로 캡션 간격</summary>
                        </member>
                        <member name=""F:STARWATCH_LITE.Controls.Chart._HCaptionVisibleGap"">
                            <summary>가로 캡션 visible 안보이게 하는 반복구간</summary>
                        </member>
                        <member name=""F:STARWATCH_LITE.Controls.Chart.HT_VCaptions"">
                            <summary>세로 좌측 캡션 컬렉션</summary>
                        </member>
                        <member name=""F:STARWATCH_LITE.Controls.Chart.HT_VBarColors"">
                            <summary>세로 좌측 색깔 컬렉션</summary>
                        </member>
                        <member name=""F:STARWATCH_LITE.Controls.Chart._VGap"">
                            <summary>세로 캡션 간격</summary>
                        </member>
                        <member name=""F:STARWATCH_LITE.Controls.Chart._VCaptionVisibleGap"">
                            <summary>세로 캡션 visible 안보이게 하는 반복구간</summary>
                        </member>
                        <member name=""F:STARWATCH_LITE.Controls.Chart.HT_ValueBarCnt"">
                            <summary>그래프 막대기 갯수 컬렉션</summary>
                        </member>
                        <member name=""F:STARWATCH_LITE.Controls.Chart.HT_Graph_Value"">
                            <summary>각(라인별) 그래프 막대기의 마지막 밸류</summary>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.Refresh_Horizontal"">
                            <summary>가로 Caption 위치 정렬</summary>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.Refresh_LineV"">
                            <summary>가로 Caption 위치 정렬</summary>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.Refresh_Vertical"">
                            <summary>세로 위치 정렬</summary>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.ValueBarColor(System.Int32,System.Drawing.Color)"">
                            <summary>밸류 바의 색깔을 변경한다.</summary>
                            <param name=""VerticalIndex"">위에서 부터 1부터 시작하는 인덱스 순서</param>
                            <param name=""ValueBarColor"">색깔</param>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.ValueBarColor(System.Int32,System.Drawing.Color,System.Drawing.Color)"">
                            <summary>밸류 바의 색깔을 변경한다.</summary>
                            <param name=""VerticalIndex"">위에서 부터 1부터 시작하는 인덱스 순서</param>
                            <param name=""ValueBarColor1"">Gradient 효과를 시작하는 색깔</param>
                            <param name=""ValueBarColor2"">Gradient 효과가 끝나는 색깔</param>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.ValueBarColor(System.Int32,System.Drawing.Color,System.Drawing.Color,Infragistics.Win.GradientStyle)"">
                            <summary>밸류 바의 색깔을 변경한다.</summary>
                            <param name=""VerticalIndex"">위에서 부터 1부터 시작하는 인덱스 순서</param>
                            <param name=""ValueBarColor1"">Gradient 효과를 시작하는 색깔</param>
                            <param name=""ValueBarColor2"">Gradient 효과가 끝나는 색깔</param>
                            <param name=""GradientStyle"">Gradient 스타일</param>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.ValueBarVisible(System.Int32,System.Boolean)"">
                            <summary>그래프 내의 밸류바 visible</summary>
                            <param name=""index""></param>
                            <param name=""Visible""></param>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.HCaptionText(System.Int32,System.String)"">
                            <summary>가로 Caption의 Text. 1부터 시작</summary>
                            <param name=""index""></param>
                            <param name=""text""></param>
                            <returns></returns>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.VCaptionText(System.Int32,System.String)"">
                            <summary>세로 Caption의 Text. 0부터 시작</summary>
                            <param name=""index""></param>
                            <param name=""text""></param>
                            <returns></returns>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.ValueBarPoint(System.Int32,System.Int32,STARWATCH_LITE.Controls.Chart.PointType,System.Int32)"">
                            <summary>밸류바 값 입력하기. Vindex;ZoneIndex;Point;Value.</summary>
                            <param name=""Verticalindex"">세로 인덱스:맨위부터 1부터 시작</param>
                            <param name=""HorizontalIndex"">가로 인덱스 : 좌부터 0부터 시작</param>
                            <param name=""ValueBarPointType"">ENUM 포인트 타입</param>
                            <param name=""ValueBarPoint"">밸류 포인트 : H..GAP * H..COUNT</param>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.ValueBarCount(System.Int32,System.Int32)"">
                            <summary>그래프 밸류바 갯수.상단부터 1부터 시작</summary>
                        </member>
                        <member name=""F:STARWATCH_LITE.Controls.Chart.components"">
                            <summary>필수 디자이너 변수입니다.</summary>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.Dispose(System.Boolean)"">
                            <summary>사용 중인 모든 리소스를 정리합니다.</summary>
                            <param name=""disposing"">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
                        </member>
                        <member name=""M:STARWATCH_LITE.Controls.Chart.InitializeComponent"">
                            <summary>디자이너 지원에 필요한 메서드입니다. 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
                            </summary>
                        </member>
                        <member name=""P:STARWATCH_LITE.Controls.Chart.HCaptionCount"">
                            <summary>가로 Caption 갯수</summary>
                        </member>
                        <member name=""P:STARWATCH_LITE.Controls.Chart.HCaptionGap"">
                            <summary>가로 Caption간의 간격</summary>
                        </member>
                        <member name=""P:STARWATCH_LITE.Controls.Chart.HCaptionVisible"">
                            <summary>전체 가로 Caption의 Visible</summary>
                        </member>
                        <member name=""P:STARWATCH_LITE.Controls.Chart.HCaptionVisibleGap"">
                            <summary>지정된 구간의 가로 Caption마다 Visible 이 false로 설정된다.\r\n사용 안함:0</summary>
                        </member>
                        <member name=""P:STARWATCH_LITE.Controls.Chart.HCaptionFontColor"">
                            <summary>전체 가로 Caption의 글자 색깔</summary>
                        </member>
                        <member name=""P:STARWATCH_LITE.Controls.Chart.VCaptionCount"">
                            <summary>세로 Caption 갯수</summary>
                        </member>
                        <member name=""P:STARWATCH_LITE.Controls.Chart.VCaptionGap"">
                            <summary>세로 Caption간의 간격</summary>
                        </member>
                        <member name=""P:STARWATCH_LITE.Controls.Chart.VCaptionVisible"">
                            <summary>전체 세로 Caption의 Visible </summary>
                        </member>
                        <member name=""P:STARWATCH_LITE.Controls.Chart.VCaptionVisibleGap"">
                            <summary>지정된 구간의 세로 Caption마다 Visible 이 false로 설정된다. 사용 안함:0</summary>
                        </member>
                        <member name=""P:STARWATCH_LITE.Controls.Chart.VCaptionFontColor"">
                            <summary>전체 세로 Caption의 글자 색깔</summary>
                        </member>
                        <member name=""P:STARWATCH_LITE.Controls.Chart.GraphBGColor"">
                            <summary>그래프 배경색</summary>
                        </member>
                        <member name=""T:STARWATCH_LITE.Controls.Chart.PointType"">
                            <summary>밸류바 의 시작점이냐 끝점이냐</summary>
                        </member>
                        <member name=""F:STARWATCH_LITE.Controls.Chart.PointType.StartPoint"">
                            <summary>시작점</summary>
                        </member>
                        <member name=""F:STARWATCH_LITE.Controls.Chart.PointType.EndPoint"">
                            <summary>끝점</summary>
                        </member>
                    </members>
                </doc>
            ";

        /// <summary>
        /// Config Registry의 Path
        /// </summary>
        /// <returns></returns>
        public string GetConfigRegistryPath()
        {
            // With the default ApplicationName this gives SOFTWARE\Elmebex Velnelor\Wisenet
            // Access\Config.
            return GetRegistryKeyPath(WacsRegistryKeyType.Config);
        }

        /// <summary>
        /// Client Registry의 Path
        /// </summary>
        /// <returns></returns>
        public string GetClientRegistryPath()
        {
            // Gives the same relative path that the client open and create helpers use under the
            // current-user hive. The path is only built here; no key is opened.
            return GetRegistryKeyPath(WacsRegistryKeyType.Client);
        }

        /// <summary>
        /// Chart Registry의 Path
        /// </summary>
        /// <returns></returns>
        public string GetChartRegistryPath()
        {
            // Chart counterpart of the two path getters above. It follows the same rule: the path
            // is built, but nothing is opened.
            return GetRegistryKeyPath(WacsRegistryKeyType.Chart);
        }

        /// <summary>
        /// Registry Path
        /// </summary>
        /// <param name="keyType"></param>
        /// <returns></returns>
        private string GetRegistryKeyPath(WacsRegistryKeyType keyType)
        {
            // The last segment is the enum member's name from ToString, so Client gives a path
            // ending in "\Client". The shown callers only pass Config, Client or Chart here.
            return $@"SOFTWARE\Elmebex Velnelor\{ApplicationName}\{keyType.ToString()}";
        }

        /// <summary>
        /// Registry가 config.xml인지 아닌지 구별한다.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static WacsRegistryKeyType GetWacsRegistryKeyType(string path)
        {
            // Starts as None, and a path naming none of the three files stays None. The open and
            // make switches have no None case, so the key ends up null: reads then get an empty
            // document and writes store nothing.
            var wacsRegistryKeyType = WacsRegistryKeyType.None;
            // string.Contains is ordinal and case-sensitive. "Config.xml" or "chart.xml" fall
            // through to None, while @"C:\Data\client.xml" gives Client. The checks run in this
            // order, so a path containing both config.xml and client.xml counts as Config.
            if (path.Contains("config.xml"))
            {
                wacsRegistryKeyType = WacsRegistryKeyType.Config;
            }
            else if (path.Contains("client.xml"))
            {
                wacsRegistryKeyType = WacsRegistryKeyType.Client;
            }
            else if (path.Contains("Chart.xml"))
            {
                wacsRegistryKeyType = WacsRegistryKeyType.Chart;
            }
            return wacsRegistryKeyType;
        }

        /// <summary>
        /// 기본 Config Registry를 만든다.
        /// </summary>
        /// <returns></returns>
        private RegistryKey MakeDefaultConfigRegistry()
        {
            // CreateSubKey also opens a key that already exists, so this writes the default over
            // any stored document. The only caller reaches it just after opening failed. If
            // creation failed, key is null, the null-conditional call skips the write and null is
            // returned.
            var key = CreateConfigRegistryKey();
            // Passing a string to SetValue stores it as a registry string value. That is why the
            // later GetValue(...) as string read gets the text back.
            key?.SetValue(SAMS_FILE_KEY, _configDefaultXml);
            return key;
        }

        /// <summary>
        /// 기본 Client Registry를 만든다.
        /// </summary>
        /// <returns></returns>
        private RegistryKey MakeDefaultClientRegistry()
        {
            // Same pattern as the config default. The returned key is writable and stays open; the
            // caller has to close it.
            var key = CreateClientRegistryKey();
            key?.SetValue(SAMS_FILE_KEY, _clientDefaultXml);
            return key;
        }

        /// <summary>
        /// 기본 Chart Registry를 만든다.
        /// </summary>
        /// <returns></returns>
        private RegistryKey MakeDefaultChartRegistry()
        {
            // Chart version of the default seeding. A null key from a failed create again skips
            // the write and passes null on.
            var key = CreateChartRegistryKey();
            key?.SetValue(SAMS_FILE_KEY, _chartDefaultXml);
            return key;
        }

        /// <summary>
        /// Chart Registry를 생성한다.
        /// </summary>
        /// <returns>생성된 Chart.xml Registry Key</returns>
        private RegistryKey CreateChartRegistryKey()
        {
            // Any exception from CreateSubKey, such as denied access, is swallowed and gives null.
            // Every caller treats null as "no key available".
            RegistryKey result = null;
            try
            {
                result = Registry.CurrentUser.CreateSubKey(GetRegistryKeyPath(WacsRegistryKeyType.Chart));
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Client Registry를 생성한다.
        /// </summary>
        /// <returns>사용할 Client.xml Registry Key</returns>
        private RegistryKey CreateClientRegistryKey()
        {
            // Same swallow-to-null rule as the chart creator. A null result leaves the client
            // document unreadable and unwritable for this call.
            RegistryKey result = null;
            try
            {
                result = Registry.CurrentUser.CreateSubKey(GetRegistryKeyPath(WacsRegistryKeyType.Client));
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Config Registry를 생성한다.
        /// </summary>
        /// <returns>생성된 Config.xml Registry Key</returns>
        private RegistryKey CreateConfigRegistryKey()
        {
            // Config version of the creator. Its result goes straight to
            // MakeDefaultConfigRegistry, which writes only when it is non-null.
            RegistryKey result = null;
            try
            {
                result = Registry.CurrentUser.CreateSubKey(GetRegistryKeyPath(WacsRegistryKeyType.Config));
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Config Registry Key를 Open한다.
        /// </summary>
        /// <returns>Config.xml에 해당되는 Registry</returns>
        private RegistryKey OpenConfigRegistryKey()
        {
            // OpenSubKey returns null when the key is absent, and any exception is also turned
            // into null. A key that exists but cannot be opened for writing therefore looks
            // absent, and the caller goes on to try creating it. If that creation succeeds, it
            // writes the default document over the stored one.
            RegistryKey result = null;
            try
            {
                // Writable access is requested because the handle from here is also used by
                // SetXmlFileToRegistry for SetValue. A read-only handle would make that write
                // throw, and the catch there would swallow it.
                result = Registry.CurrentUser.OpenSubKey(GetRegistryKeyPath(WacsRegistryKeyType.Config), true);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Client Registry Key를 Open한다.
        /// </summary>
        /// <returns>사용할 Client.xml Registry Key</returns>
        private RegistryKey OpenClientRegistryKey()
        {
            // Same null-on-absence and null-on-failure rules as the config opener, applied to the
            // client key.
            RegistryKey result = null;
            try
            {
                result = Registry.CurrentUser.OpenSubKey(GetRegistryKeyPath(WacsRegistryKeyType.Client), true);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Chart Registry Key를 Open한다.
        /// </summary>
        /// <returns>사용할 Chart.xml Registry Key</returns>
        private RegistryKey OpenChartRegistryKey()
        {
            // Chart key opener. A null here sends OpenOrCreateWacsRegistryKey on to seed the chart
            // default.
            RegistryKey result = null;
            try
            {
                result = Registry.CurrentUser.OpenSubKey(GetRegistryKeyPath(WacsRegistryKeyType.Chart), true);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Sams Registry Key를 Open한다.
        /// </summary>
        /// <param name="samsRegistryType">Registry Key의 종류</param>
        /// <returns>만들어진 Registry Key</returns>
        private RegistryKey OpenWacsRegistryKey(WacsRegistryKeyType samsRegistryType)
        {
            // None, or any other value without a case, leaves result null. Callers then get no
            // key.
            RegistryKey result = null;
            switch (samsRegistryType)
            {
                case WacsRegistryKeyType.Config:
                    result = OpenConfigRegistryKey();
                    break;

                case WacsRegistryKeyType.Client:
                    result = OpenClientRegistryKey();
                    break;

                case WacsRegistryKeyType.Chart:
                    result = OpenChartRegistryKey();
                    break;
            }

            return result;
        }

        /// <summary>
        /// Registry Key가 없을 시 만들 Default Registry Key를 만든다.
        /// </summary>
        /// <param name="samsRegistryType">Registry Key 종류</param>
        /// <returns></returns>
        private RegistryKey MakeWacsDefaultRegistryKey(WacsRegistryKeyType samsRegistryType)
        {
            // Picks the default seeder for the key type. None gets no default, so an unrecognized
            // path never creates a key.
            RegistryKey result = null;
            switch (samsRegistryType)
            {
                case WacsRegistryKeyType.Config:
                    result = MakeDefaultConfigRegistry();
                    break;

                case WacsRegistryKeyType.Client:
                    result = MakeDefaultClientRegistry();
                    break;

                case WacsRegistryKeyType.Chart:
                    result = MakeDefaultChartRegistry();
                    break;
            }

            return result;
        }

        /// <summary>
        /// Sams Registry Key를 Open하거나 만들어서 반환한다.
        /// </summary>
        /// <param name="samsRegistryType">Registry Key의 종류</param>
        /// <returns>만들어진 Registry Key</returns>
        private RegistryKey OpenOrCreateWacsRegistryKey(WacsRegistryKeyType samsRegistryType)
        {
            // Opening comes first and creation only follows a null, so on the normal path an
            // existing document is not replaced by a default. The caller owns the returned handle
            // and must close it.
            RegistryKey result = null;
            try
            {
                result = OpenWacsRegistryKey(samsRegistryType);
                if (result == null)
                {
                    // Reached both for a truly missing key and for an open that threw. Both cases
                    // end in an attempt to write the default document.
                    result = MakeWacsDefaultRegistryKey(samsRegistryType);
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Registry Value인 XmlFile을 가지고 온다,
        /// </summary>
        /// <param name="path">Sams xml 경로</param>
        /// <returns>XmlDocument</returns>
        private XmlDocument GetXmlFileFromRegistry(string path)
        {
            // The document starts empty and is returned as-is when no key is available or the
            // content fails to parse, so this method never returns null. Callers then see zero
            // nodes from GetElementsByTagName.
            var xmlDoc = new XmlDocument();

            // This call sits outside any try. A null path makes Contains throw, and the exception
            // reaches the public caller instead of being swallowed like the registry errors.
            var wacsKeyType = GetWacsRegistryKeyType(path);

            var key = OpenOrCreateWacsRegistryKey(wacsKeyType);
            if (key != null)
            {
                try
                {
                    // The as-cast gives null for a missing or non-string value. LoadXml then
                    // fails, just as it does on malformed XML, and the catch leaves the document
                    // empty.
                    var xmlStr = key.GetValue(SAMS_FILE_KEY) as string;
                    xmlDoc.LoadXml(xmlStr);
                }
                catch (Exception)
                {
                }
                // The key is closed outside the try, so the handle is released whether the parse
                // succeeded or not.
                key.Close();
            }

            return xmlDoc;
        }

        /// <summary>
        /// Registry Value에 XmlFile을 만들어서 저장한다.
        /// </summary>
        /// <param name="path">Sams xml 경로</param>
        /// <param name="xDoc">인자로 넘어온 XmlDocument</param>
        private void SetXmlFileToRegistry(string path, XmlDocument xDoc)
        {
            // The whole document is written back, not just the changed node. OuterXml keeps the
            // declaration node if the loaded text had one, so a stored document with a declaration
            // keeps it across edits.
            var xmlStr = xDoc.OuterXml;

            var wacsKeyType = GetWacsRegistryKeyType(path);

            // For an unrecognized path this gives null, and the method returns without storing
            // anything.
            var key = OpenOrCreateWacsRegistryKey(wacsKeyType);
            try
            {
                if (key != null)
                {
                    // Writing a string keeps the value a registry string, which
                    // GetXmlFileFromRegistry's as-cast expects on the next read.
                    key.SetValue(SAMS_FILE_KEY, xmlStr);
                }
            }
            catch (Exception)
            {
            }
            // Closed after the try so the handle is freed even when SetValue throws.
            key?.Close();
        }

        /// <summary>
        /// Lists the direct children of the first element with the given tag, each as its name plus
        /// an attribute map. The result is empty, not null, when the tag is missing or has no
        /// children. Example: with the client default and tag "fonts", it yields two entries named
        /// font, each with id and fontnm.
        /// </summary>
        public StarXmlElementList GetChildElementList(string path, string parentElementName)
        {
            var result = new StarXmlElementList();
            var xmlDoc = GetXmlFileFromRegistry(path);
            var foundNodes = xmlDoc.GetElementsByTagName(parentElementName);

            // XmlNodeList's indexer gives null past the end, and this count check plus the
            // null-conditional below keep an empty match list from reaching the loop.
            if (foundNodes.Count > 0)
            {
                if (foundNodes[0]?.ChildNodes?.Count > 0)
                {
                    foreach (XmlElement child in foundNodes[0].ChildNodes)
                    {
                        // Names and values are copied into a fresh dictionary, so the result holds
                        // strings rather than nodes of the discarded document. Add cannot meet a
                        // duplicate key because attribute names within one XML element are unique.
                        var childAttributes = new StarXmlAttributeList();
                        foreach (XmlAttribute childAttribute in child.Attributes)
                        {
                            childAttributes.Add(childAttribute.Name, childAttribute.Value);
                        }
                        result.Add(new StarXmlElement(child.Name, childAttributes));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Like the overload above, but the parent is the first element with the tag whose
        /// searchAttributeName attribute equals searchAttributeValue exactly. The comparison is
        /// ordinal and case-sensitive. The result is empty when no element matches.
        /// </summary>
        public StarXmlElementList GetChildElementList(string path, string parentElementName, string searchAttributeName, string searchAttributeValue)
        {
            var result = new StarXmlElementList();
            var xmlDoc = GetXmlFileFromRegistry(path);
            var foundNodes = xmlDoc.GetElementsByTagName(parentElementName);
            XmlElement element = null;

            if (foundNodes.Count > 0)
            {
                foreach (XmlElement foundNode in foundNodes)
                {
                    if (foundNode.Attributes != null)
                    {
                        // Elements that lack the search attribute are skipped by the null test, so
                        // Equals is never called on null. Matching stops at the first hit in
                        // document order.
                        if (foundNode.Attributes[searchAttributeName]?.Value != null &&
                            foundNode.Attributes[searchAttributeName].Value.Equals(searchAttributeValue))
                        {
                            element = foundNode;
                            break;
                        }
                    }
                }

                if (element != null)
                {
                    result = new StarXmlElementList();
                    foreach (XmlElement child in element.ChildNodes)
                    {
                        var childAttributes = new StarXmlAttributeList();
                        foreach (XmlAttribute childAttribute in child.Attributes)
                        {
                            childAttributes.Add(childAttribute.Name, childAttribute.Value);
                        }
                        result.Add(new StarXmlElement(child.Name, childAttributes));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first element with the tag anywhere in the document, as its name and a copy
        /// of its attributes. It returns null when the tag does not occur.
        /// </summary>
        public StarXmlElement GetElement(string path, string elementName)
        {
            var xmlDoc = GetXmlFileFromRegistry(path);
            xmlDoc.CreateXmlDeclaration("1.0", Encoding.Unicode.HeaderName, null);
            var foundNodes = xmlDoc.GetElementsByTagName(elementName);
            // On an empty match list foundNodes[0] is null rather than throwing, and the
            // null-conditional turns that into the null return.
            if (foundNodes[0]?.Attributes == null) return null;
            var result = new StarXmlAttributeList();
            foreach (XmlAttribute attribute in foundNodes[0].Attributes)
            {
                result.Add(attribute.Name, attribute.Value);
            }
            return new StarXmlElement(foundNodes[0].Name, result);
        }

        /// <summary>
        /// Searches every element with the tag, at any depth, for the first one whose search
        /// attribute equals the given value. It returns null when none matches, so callers must
        /// check before using Name or AttributeList.
        /// </summary>
        public StarXmlElement GetElement(string path, string elementName, string searchAttributeName, string searchAttributeValue)
        {
            var xmlDoc = GetXmlFileFromRegistry(path);
            xmlDoc.CreateXmlDeclaration("1.0", Encoding.Unicode.HeaderName, null);
            var foundNodes = xmlDoc.GetElementsByTagName(elementName);
            XmlElement element = null;
            foreach (XmlElement foundNode in foundNodes)
            {
                if (foundNode.Attributes != null)
                {
                    if (foundNode.Attributes[searchAttributeName]?.Value != null &&
                        foundNode.Attributes[searchAttributeName].Value.Equals(searchAttributeValue))
                    {
                        element = foundNode;
                        break;
                    }
                }
            }

            if (element != null)
            {
                var result = new StarXmlAttributeList();
                foreach (XmlAttribute attribute in element.Attributes)
                {
                    result.Add(attribute.Name, attribute.Value);
                }
                return new StarXmlElement(element.Name, result);
            }

            return null;
        }

        /// <summary>
        /// Inserts or replaces one child under the first element with parentElementName. If the new
        /// element has an "id", a direct child with an equal id is replaced in place; otherwise it
        /// is appended. Example with the client default: a font with id "report" replaces the
        /// report entry, while id "title" adds a third font. When the parent tag is absent, nothing
        /// changes and nothing is written.
        /// </summary>
        public void SetElement(string path, string parentElementName, StarXmlElement element)
        {
            var xmlDoc = GetXmlFileFromRegistry(path);
            xmlDoc.CreateXmlDeclaration("1.0", Encoding.Unicode.HeaderName, null);
            var foundNodes = xmlDoc.GetElementsByTagName(parentElementName);

            if (foundNodes != null && foundNodes.Count > 0 && foundNodes[0] != null)
            {
                // The new element is built from this same document so it can be inserted into it.
                // Its attributes come only from the list, so a replacement drops any attribute or
                // child the old element had that the list lacks.
                var setElement = xmlDoc.CreateElement(element.Name);
                XmlNode elementToBeRemoved = null;

                // for made element
                foreach (var keyValue in element.AttributeList)
                {
                    var createAttribute = xmlDoc.CreateAttribute(keyValue.Key);
                    createAttribute.Value = keyValue.Value;
                    setElement.Attributes.Append(createAttribute);
                }

                // Without an "id" key no existing child is looked for, so repeated calls keep
                // appending more elements.
                if (element.AttributeList.ContainsKey("id"))
                {
                    foreach (XmlNode childNode in foundNodes[0].ChildNodes)
                    {
                        // Text and whitespace children have null Attributes and are skipped. Only
                        // direct children of the parent are compared, and only by ordinal string
                        // equality.
                        if (childNode.Attributes != null)
                        {
                            if (childNode.Attributes["id"]?.Value != null &&
                                element.AttributeList["id"].Equals(childNode.Attributes["id"].Value))
                            {
                                elementToBeRemoved = childNode;
                                break;
                            }
                        }
                    }
                }

                if (elementToBeRemoved == null)
                {
                    foundNodes[0].AppendChild(setElement);
                }
                else
                {
                    // ReplaceChild puts the new element at the old one's position, so sibling
                    // order in the stored document is kept.
                    foundNodes[0].ReplaceChild(setElement, elementToBeRemoved);
                }

                // Written back only inside this branch, so a missing parent leaves the stored
                // value untouched.
                SetXmlFileToRegistry(path, xmlDoc);
            }
        }

        /// <summary>
        /// Appends every element in the list to the first element with parentElementName and never
        /// replaces anything. Running the same call twice duplicates the entries. ClearChildElement
        /// can empty the parent first when the list should become its whole content.
        /// </summary>
        public void SetElement(string path, string parentElementName, StarXmlElementList elementList)
        {
            var xmlDoc = GetXmlFileFromRegistry(path);
            xmlDoc.CreateXmlDeclaration("1.0", Encoding.Unicode.HeaderName, null);
            var foundNodes = xmlDoc.GetElementsByTagName(parentElementName);

            XmlNode parentNode;

            if (foundNodes != null && foundNodes.Count > 0)
            {
                parentNode = foundNodes[0];
            }
            else
            {
                // When no element has this tag yet, a new parent is created and attached to the
                // document's root element.
                parentNode = xmlDoc.CreateElement(parentElementName);
                // With an empty document there is no root, so the new parent stays detached.
                // Elements added to it then do not reach the stored text.
                if (xmlDoc.DocumentElement != null)
                {
                    xmlDoc.DocumentElement.AppendChild(parentNode);
                }
            }

            foreach (var element in elementList)
            {
                var setElement = xmlDoc.CreateElement(element.Name);
                foreach (var keyValue in element.AttributeList)
                {
                    var createAttribute = xmlDoc.CreateAttribute(keyValue.Key);
                    createAttribute.Value = keyValue.Value;
                    setElement.Attributes.Append(createAttribute);
                }
                if (parentNode != null) parentNode.AppendChild(setElement);
            }

            // Writes even when the list is empty. In that case the only effect is creating the
            // parent under the root if it was missing.
            SetXmlFileToRegistry(path, xmlDoc);
        }

        /// <summary>
        /// element을 해당 이름과 Index 값을 기반으로 해서 xml에 설정값을 넣어지게 한다.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="parentElementTagName"></param>
        /// <param name="parentElementAttributeName"></param>
        /// <param name="element"></param>
        public void SetElement(string path, string parentElementTagName, string parentElementAttributeName, StarXmlElement element)
        {
            // Parent selection works by a "Name" attribute, while replacement among its children
            // is keyed on "Index" instead of "id". If no element has the tag, nothing is changed
            // or written.
            var xmlDoc = GetXmlFileFromRegistry(path);
            xmlDoc.CreateXmlDeclaration("1.0", Encoding.Unicode.HeaderName, null);
            var foundNodes = xmlDoc.GetElementsByTagName(parentElementTagName);
            XmlNode parentNode = null;

            if (foundNodes.Count > 0)
            {
                parentNode = foundNodes[0];
                // The loop has no break, so among several parent candidates whose Name equals the
                // argument, the last one wins. Example: with two elements named A and B, the
                // argument "B" picks the second. "C" matches neither, so the first element with
                // the tag is used.
                foreach (XmlNode foundNode in foundNodes)
                {
                    if (foundNode.Attributes != null && foundNode.Attributes["Name"]?.Value != null)
                    {
                        Console.WriteLine(foundNode.Attributes["Name"]);
                        if (foundNode.Attributes["Name"].Value.Equals(parentElementAttributeName)) parentNode = foundNode;
                    }
                }

                var setElement = xmlDoc.CreateElement(element.Name);
                XmlNode elementToBeRemoved = null;

                // for made element
                foreach (var keyValue in element.AttributeList)
                {
                    var createAttribute = xmlDoc.CreateAttribute(keyValue.Key);
                    createAttribute.Value = keyValue.Value;
                    setElement.Attributes.Append(createAttribute);
                }

                // Index values are compared as strings. "01" and "1" therefore count as different,
                // and the new element is appended instead of replacing.
                if (element.AttributeList.ContainsKey("Index"))
                {
                    if (parentNode?.ChildNodes != null)
                    {
                        foreach (XmlNode childNode in parentNode.ChildNodes)
                        {
                            if (childNode.Attributes != null)
                            {
                                if (childNode.Attributes["Index"]?.Value != null &&
                                    element.AttributeList["Index"].Equals(childNode.Attributes["Index"].Value))
                                {
                                    elementToBeRemoved = childNode;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (parentNode != null)
                    if (elementToBeRemoved == null)
                    {
                        parentNode.AppendChild(setElement);
                    }
                    else
                    {
                        parentNode.ReplaceChild(setElement, elementToBeRemoved);
                    }

                // One write per call, after the single insert or replace.
                SetXmlFileToRegistry(path, xmlDoc);
            }
        }

        /// <summary>
        /// 해당 element를 제거한다.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="elementName"></param>
        public void RemoveElement(string path, string elementName)
        {
            // The first element with the tag stays where it is, but RemoveAll strips all its
            // attributes and children. The client default's LocalStoreMgmt, for example, would
            // become an empty element. The document is written back even when no element had the
            // tag.
            var xmlDoc = GetXmlFileFromRegistry(path);
            var foundNodes = xmlDoc.GetElementsByTagName(elementName);
            if (foundNodes != null && foundNodes.Count > 0 && foundNodes[0] != null)
            {
                foundNodes[0].RemoveAll();
            }
            SetXmlFileToRegistry(path, xmlDoc);
        }

        /// <summary>
        /// 해당 element를 지정된 값으로 찾아서 제거한다.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="elementName"></param>
        /// <param name="searchAttributeName"></param>
        /// <param name="searchAttributeValue"></param>
        public void RemoveElement(string path, string elementName, string searchAttributeName, string searchAttributeValue)
        {
            // Unlike the overload above, this detaches the whole first matching element together
            // with its subtree. It writes only when something was actually removed.
            var xmlDoc = GetXmlFileFromRegistry(path);
            var foundNodes = xmlDoc.GetElementsByTagName(elementName);

            if (foundNodes.Count > 0)
            {
                XmlNode elementToBeRemoved = null;
                foreach (XmlNode foundNode in foundNodes)
                {
                    if (foundNode.Attributes != null)
                    {
                        if (foundNode.Attributes[searchAttributeName]?.Value != null &&
                            foundNode.Attributes[searchAttributeName].Value.Equals(searchAttributeValue))
                        {
                            elementToBeRemoved = foundNode;
                            break;
                        }
                    }
                }

                // The ParentNode check keeps RemoveChild from running on a node with no parent.
                // For the root element the parent is the document itself.
                if (elementToBeRemoved?.ParentNode != null)
                {
                    elementToBeRemoved.ParentNode.RemoveChild(elementToBeRemoved);
                    SetXmlFileToRegistry(path, xmlDoc);
                }
            }
        }

        /// <summary>
        /// 지정된 element 의 parentElement 안의 자식 element를 모두 제거한다.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="parentElementName"></param>
        public void ClearChildElement(string path, string parentElementName)
        {
            var xmlDoc = GetXmlFileFromRegistry(path);
            var foundNodes = xmlDoc.GetElementsByTagName(parentElementName);
            if (foundNodes != null && foundNodes.Count > 0 && foundNodes[0] != null)
            {
                // Only the children go; the parent's own attributes stay, as in the overload below.
                while (foundNodes[0].ChildNodes.Count != 0)
                {
                    // Always removing index 0 until the count reaches zero avoids a foreach over
                    // ChildNodes. That list is live, and shrinking it during enumeration would
                    // skip nodes or fail. Text and comment nodes are removed as well as elements.
                    foundNodes[0].RemoveChild(foundNodes[0].ChildNodes[0]);
                }
                SetXmlFileToRegistry(path, xmlDoc);
            }
        }

        /// <summary>
        /// 지정된 element 중 지정된 element를 찾아서 자식 element를 모두 제거한다.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="elementName"></param>
        /// <param name="attributeName"></param>
        /// <param name="attributeValue"></param>
        public void ClearChildElement(string path, string elementName, string attributeName, string attributeValue)
        {
            // Same clearing as above, but on the first element with the tag whose attribute equals
            // attributeValue. Its own attributes stay, and the write happens only when a match was
            // found.
            var xmlDoc = GetXmlFileFromRegistry(path);
            var foundNodes = xmlDoc.GetElementsByTagName(elementName);

            if (foundNodes.Count > 0)
            {
                XmlNode foundNode = null;
                foreach (XmlNode fNode in foundNodes)
                {
                    if (fNode.Attributes != null)
                    {
                        if (fNode.Attributes[attributeName]?.Value != null &&
                            fNode.Attributes[attributeName].Value.Equals(attributeValue))
                        {
                            foundNode = fNode;
                            break;
                        }
                    }
                }

                if (foundNode != null)
                {
                    while (foundNode.ChildNodes.Count != 0)
                    {
                        foundNode.RemoveChild(foundNode.ChildNodes[0]);
                    }

                    SetXmlFileToRegistry(path, xmlDoc);
                }
            }
        }

        /// <summary>
        /// 해당 element의 값을 가지고 온다.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="elementName"></param>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public string GetAttribute(string path, string elementName, string attributeName)
        {
            // Reads one attribute from the first element with the tag. Example: "lockmode" and
            // "isuse" on the config default give "false". It returns null when the tag or the
            // attribute is missing, and those two cases cannot be told apart.
            var foundNodes = GetXmlFileFromRegistry(path).GetElementsByTagName(elementName);
            if (foundNodes == null || foundNodes.Count <= 0)
                return null;
            if (foundNodes[0]?.Attributes != null)
                if (foundNodes[0]?.Attributes?[attributeName]?.Value != null)
                    return foundNodes[0].Attributes[attributeName].Value;

            return null;
        }

        /// <summary>
        /// Finds the first element with the tag whose search attribute matches exactly, then
        /// returns another attribute's value from it. It returns null for no match or a missing
        /// attribute.
        /// </summary>
        public string GetAttribute(string path, string elementName, string searchAttributeName, string searchAttributeValue, string attributeName)
        {
            var foundNodes = GetXmlFileFromRegistry(path).GetElementsByTagName(elementName);

            if (foundNodes.Count > 0)
            {
                XmlNode foundNode = null;
                foreach (XmlNode fNode in foundNodes)
                {
                    if (fNode.Attributes != null)
                    {
                        if (fNode.Attributes[searchAttributeName]?.Value != null &&
                            fNode.Attributes[searchAttributeName].Value.Equals(searchAttributeValue))
                        {
                            foundNode = fNode;
                            break;
                        }
                    }
                }

                if (foundNode != null)
                {
                    // Attributes is known to be non-null here because the match already passed
                    // that check. Only the requested attribute may be missing, and the
                    // null-conditional covers that.
                    return foundNode.Attributes[attributeName]?.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Changes one attribute on the first element whose attributeName equals attributeValue. It
        /// only updates an attribute that already exists and never adds one, so a missing
        /// changeAttributeName means no change and no write. Example: ("font", "id", "main",
        /// "fontnm", "Arial") on the client default sets the main font's fontnm.
        /// </summary>
        public void ChangeAttribute(string path, string elementName, string attributeName, string attributeValue, string changeAttributeName, string changeAttributeValue)
        {
            var xmlDoc = GetXmlFileFromRegistry(path);
            var foundNodes = xmlDoc.GetElementsByTagName(elementName);

            if (foundNodes.Count > 0)
            {
                XmlNode foundNode = null;
                foreach (XmlNode fNode in foundNodes)
                {
                    if (fNode.Attributes != null)
                    {
                        if (fNode.Attributes[attributeName]?.Value != null &&
                            fNode.Attributes[attributeName].Value.Equals(attributeValue))
                        {
                            foundNode = fNode;
                            break;
                        }
                    }
                }

                if (foundNode != null)
                {
                    if (foundNode.Attributes[changeAttributeName] != null)
                    {
                        foundNode.Attributes[changeAttributeName].Value = changeAttributeValue;
                        SetXmlFileToRegistry(path, xmlDoc);
                    }
                }
            }
        }

        /// <summary>
        /// elementName의 attribute 값들을 StarXmlAttributeList형식으로 반환한다.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="elementName"></param>
        /// <returns></returns>
        public StarXmlAttributeList GetAttributes(string path, string elementName)
        {
            // Returns all attributes of the first element with the tag. It returns null, not an
            // empty map, when the tag is absent, unlike GetChildElementList. An element without
            // attributes gives an empty map.
            var xmlDoc = GetXmlFileFromRegistry(path);
            var result = new StarXmlAttributeList();
            var foundNodes = xmlDoc.GetElementsByTagName(elementName);

            if (foundNodes != null && foundNodes.Count > 0 && foundNodes[0] != null)
            {
                if (foundNodes[0]?.Attributes != null)
                {
                    foreach (XmlAttribute attribute in foundNodes[0].Attributes)
                    {
                        result.Add(attribute.Name, attribute.Value);
                    }

                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Search variant of GetAttributes. It returns null when no element with the tag carries
        /// the matching attribute value.
        /// </summary>
        public StarXmlAttributeList GetAttributes(string path, string elementName, string searchAttributeName, string searchAttributeValue)
        {
            var xmlDoc = GetXmlFileFromRegistry(path);
            var result = new StarXmlAttributeList();
            var foundNodes = xmlDoc.GetElementsByTagName(elementName);

            if (foundNodes.Count > 0)
            {
                XmlNode foundNode = null;
                foreach (XmlNode fNode in foundNodes)
                {
                    if (fNode.Attributes != null)
                    {
                        if (fNode.Attributes[searchAttributeName]?.Value != null &&
                            fNode.Attributes[searchAttributeName].Value.Equals(searchAttributeValue))
                        {
                            foundNode = fNode;
                            break;
                        }
                    }
                }
                if (foundNode != null)
                {
                    foreach (XmlAttribute attribute in foundNode.Attributes)
                    {
                        result.Add(attribute.Name, attribute.Value);
                    }

                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// elementName의 attributeName에 해당하는 값을 변경한다.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="elementName"></param>
        /// <param name="attributeName"></param>
        /// <param name="attributeValue"></param>
        public void SetAttribute(string path, string elementName, string attributeName, string attributeValue)
        {
            // Wraps the single pair in a list to reuse SetAttributes. That means the same rule
            // applies: an attribute that does not already exist on the element is not added.
            var attributeList = new StarXmlAttributeList();
            attributeList.Add(attributeName, attributeValue);
            SetAttributes(path, elementName, attributeList);
        }

        /// <summary>
        /// Seach할 AttributeName AttributeValue를 가지고 조건 찾아서 attribute값 변경
        /// </summary>
        /// <param name="path"></param>
        /// <param name="elementName"></param>
        /// <param name="attributeName"></param>
        /// <param name="searchAttributeValue"></param>
        /// <param name="attributeValue"></param>
        public void SetAttribute(string path, string elementName, string attributeName, string searchAttributeValue, string attributeValue)
        {
            // attributeName is used both to find the element and as the attribute to change.
            // Example: ("site", "id", "1", "2") finds the site whose id is "1" and sets that id to
            // "2".
            var attributeList = new StarXmlAttributeList();
            attributeList.Add(attributeName, attributeValue);
            SetAttributes(path, elementName, attributeName, searchAttributeValue, attributeList);
        }

        /// <summary>
        /// elementName의 attribute에 해당하는 값을 변경한다.
        /// elementName의 attribute name은 attributeList의 key이고, attribute value는 attributeList의 value이다.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="elementName"></param>
        /// <param name="attributeList"></param>
        public void SetAttributes(string path, string elementName, StarXmlAttributeList attributeList)
        {
            // Updates only attributes that already exist on the first element with the tag. Keys
            // it lacks are ignored without error. The document is written back whenever the tag
            // exists, even if no key matched.
            var xmlDoc = GetXmlFileFromRegistry(path);
            var foundNodes = xmlDoc.GetElementsByTagName(elementName);

            if (foundNodes != null && foundNodes.Count > 0 && foundNodes[0] != null)
            {
                foreach (var keyValue in attributeList)
                {
                    if (foundNodes[0].Attributes != null && foundNodes[0].Attributes[keyValue.Key] != null)
                    {
                        foundNodes[0].Attributes[keyValue.Key].Value = keyValue.Value;
                    }
                }

                SetXmlFileToRegistry(path, xmlDoc);
            }
        }

        /// <summary>
        /// Seach할 AttributeName AttributeValue를 가지고 조건 찾아서 attribute값 변경
        /// </summary>
        /// <param name="path"></param>
        /// <param name="elementName"></param>
        /// <param name="searchAttributeName"></param>
        /// <param name="searchAttributeValue"></param>
        /// <param name="attributeList"></param>
        public void SetAttributes(string path, string elementName, string searchAttributeName, string searchAttributeValue, StarXmlAttributeList attributeList)
        {
            // Search variant of the rule above. Only existing attributes of the first matching
            // element change, and nothing is written when no element matches.
            var xmlDoc = GetXmlFileFromRegistry(path);
            var foundNodes = xmlDoc.GetElementsByTagName(elementName);

            if (foundNodes.Count > 0)
            {
                XmlNode foundNode = null;
                foreach (XmlNode fNode in foundNodes)
                {
                    if (fNode.Attributes != null)
                    {
                        if (fNode.Attributes[searchAttributeName]?.Value != null &&
                            fNode.Attributes[searchAttributeName].Value.Equals(searchAttributeValue))
                        {
                            foundNode = fNode;
                            break;
                        }
                    }
                }

                if (foundNode != null)
                {
                    foreach (var keyValue in attributeList)
                    {
                        if (foundNode.Attributes[keyValue.Key] != null)
                        {
                            foundNode.Attributes[keyValue.Key].Value = keyValue.Value;
                        }
                    }

                    SetXmlFileToRegistry(path, xmlDoc);
                }
            }
        }

        public void SetEncryptedAttribute()
        {
            throw new Exception("SetEncryptedAttribute... 미구현 -_-/");
        }

        // 복호화
        public string Decrypt(string text, string md5Key)
        {
            return text;
        }

        // 암호화
        public string Encrypt(string text, string md5Key)
        {
            return text;
        }

        /// <summary>
        /// Xml Writable로 바꿔준다.
        /// </summary>
        /// <param name="path"></param>
        private void SetWritableFile(string path)
        {
            // The bitwise AND with the complement clears only the ReadOnly flag and keeps the
            // rest. For example, ReadOnly | Archive becomes Archive. Setting Attributes on a path
            // that does not exist throws.
            var samsInfo = new FileInfo(path);
            samsInfo.Attributes = samsInfo.Attributes & ~FileAttributes.ReadOnly;
        }

        /// <summary>
        /// A plain Dictionary, so keys are unique and Add throws on a repeated key. The default
        /// comparer is ordinal and case-sensitive, so "ID" and "id" are different keys. That
        /// matters because SetElement looks up "id" and "Index" by exact spelling.
        /// </summary>
        public class StarXmlAttributeList : Dictionary<string, string>
        {

        }

        /// <summary>
        /// Pairs a tag name with an attribute map. It keeps the list it is given rather than a
        /// copy, so changes to that list after construction show up through AttributeList.
        /// </summary>
        public class StarXmlElement
        {
            private string _name;
            private StarXmlAttributeList _attributeList;

            public StarXmlElement(string name, StarXmlAttributeList attributeList)
            {
                _name = name;
                _attributeList = attributeList;
            }

            public string Name
            {
                get => _name;
            }

            public StarXmlAttributeList AttributeList
            {
                get => _attributeList;
            }
        }

        /// <summary>
        /// A plain List of elements. GetChildElementList fills it in document order, so entries
        /// keep the order of the children they came from.
        /// </summary>
        public class StarXmlElementList : List<StarXmlElement>
        {

        }
    }
}
