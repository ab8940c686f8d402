/*
 * Finds the up network adapter whose name matches Msr.Setting.Current_NicAdapterName.
 * SearchCurrentNetworkAdapter first rebuilds the shared static NicAdapters list through
 * NetworkAdapterSettingGet. It then stores a copy of the matching entry in CurrentNicAdapter and
 * returns that entry's index, or -1. Both statics are replaced on every search, so read them only
 * after the call.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace MaskFit02
{
    class CommNic
    {
        public static List<NicAdapterClass> NicAdapters = new List<NicAdapterClass>();                   //전체 Network addapter 리스트
        public static NicAdapterClass CurrentNicAdapter = new NicAdapterClass();                         //현재 사용중인 NicAdapter 정보

        //네트웍 어댑터 탐색(설정에 저장된 어댑터 이름과 일치하는 것)
        public static int SearchCurrentNetworkAdapter()
        {
            // Reset first so that a failed search leaves an empty adapter (Name "") instead of the
            // previous match.
            CurrentNicAdapter = new NicAdapterClass();

            //Nic Setting get
            bool ok = NetworkAdapterSettingGet();  //현재 네트웍 어댑터 정보 [NicAdapters] 가져옴. IP
            if (ok == false)
            {
                return -1;
            }

            //Search index of current network nicadapter
            string adapterName = Msr.Setting.Current_NicAdapterName;
            for (int i = 0; i < NicAdapters.Count; i++)
            {
                if (NicAdapters[i].Name.Equals(adapterName))
                {
                    // The returned index is valid only for NicAdapters as rebuilt by this call.
                    CurrentNicAdapter = Msr.ObjectCopy(NicAdapters[i]);
                    return i;
                }
            }

            // Also reached when interfaces exist but none that passed the filter has this name;
            // the caller cannot tell this from the failure above.
            return -1;
        }

        //현재 네트웍 어댑터 정보 설정(NicAdapters)
        private static bool NetworkAdapterSettingGet()
        {
            NicAdapters = new List<NicAdapterClass>();
            NicAdapters.Clear();

            //Nic interface 가져옴
            NetworkInterface[] NetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            // Returns false only when the system reports no interfaces at all; a list left empty
            // by the filters below still returns true.
            if (NetworkInterfaces.Length < 1)
            {
                return false;
            }

            foreach (NetworkInterface ni in NetworkInterfaces)  //foreach 문은 해당 컬렉션에 접해 있으며 루프에 사용된 집합(collection)을 수정하는데 사용할 수 없습니다.                        
            {
                //하나의 nicadapter class 생성
                NicAdapterClass nicadapter_item = new NicAdapterClass();

                //Ipinterface
                if (ni.OperationalStatus == OperationalStatus.Up)
                {
                    nicadapter_item.Name = ni.Name;
                    nicadapter_item.Description = ni.Description;


                    //IP에 관련된 속성
                    IPInterfaceProperties ipinterfaceProperties = ni.GetIPProperties();
                    UnicastIPAddressInformationCollection uni_collection = ipinterfaceProperties.UnicastAddresses;
                    foreach (UnicastIPAddressInformation uni in uni_collection)
                    {
                        if (uni.Address.AddressFamily == AddressFamily.InterNetwork)  // 주소체계
                        {
                            // Keeps only the first IPv4 address; IPv6 addresses are ignored.
                            nicadapter_item.IPaddress = uni.Address;
                            break;
                        }
                    }

                    string ipStr = ""; 
                    try
                    {
                        // If no IPv4 address was found, IPaddress is still null and ToString
                        // throws, so the interface is skipped.
                        ipStr = nicadapter_item.IPaddress.ToString();
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    // The loopback adapter is excluded, so every listed entry has a non-loopback
                    // IPv4 address.
                    if (ipStr == "127.0.0.1") continue;
                    //IP에 관련된 속성
                    GatewayIPAddressInformationCollection ipa_collection = ipinterfaceProperties.GatewayAddresses;
                    foreach (GatewayIPAddressInformation gaddr in ipa_collection)
                    {
                        // Only the first gateway is kept; GateIPaddress stays null when there is
                        // none.
                        nicadapter_item.GateIPaddress = gaddr.Address;
                        break;
                    }

                    //physical address
                    PhysicalAddress physicalAddress = ni.GetPhysicalAddress();
                    // ToString gives the hardware address as hex digits with no separators.
                    nicadapter_item.PhysicalAddress = physicalAddress.ToString();

                    //현재의 어댑터 정보를 목록에 추가
                    NicAdapters.Add(nicadapter_item);
                }
            }
            return true;
        }

        [Serializable]
        public class NicAdapterClass
        {
            public IPAddress IPaddress;
            public IPAddress GateIPaddress;
            public string Name = "";
            public string Description = "";
            public string PhysicalAddress;
        }
    }
}
