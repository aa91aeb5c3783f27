# Stand-in for the Windows print spooler's PowerShell cmdlets. All state lives in the fake host's
# folder ($env:PRINTHOST_ROOT, else <temp>/printhost), laid out as the repo's README describes.

function HostRoot {
    if ($env:PRINTHOST_ROOT) { return $env:PRINTHOST_ROOT }
    return Join-Path ([IO.Path]::GetTempPath()) 'printhost'
}

function HostDir([string]$Sub) {
    $dir = Join-Path (HostRoot) $Sub
    New-Item -ItemType Directory -Force -Path $dir | Out-Null
    return $dir
}

function ReadJson([string]$Path) { Get-Content -LiteralPath $Path -Raw | ConvertFrom-Json }

function WriteJson([string]$Path, $Object) { $Object | ConvertTo-Json -Depth 5 | Set-Content -LiteralPath $Path }

# A registry key of HKEY_LOCAL_MACHINE as the registry stand-in keeps it: lower-cased folders.
function RegKeyDir([string]$Key) {
    $dir = Join-Path (HostRoot) 'registry/HKEY_LOCAL_MACHINE'
    foreach ($part in $Key.Split('\', [StringSplitOptions]::RemoveEmptyEntries)) { $dir = Join-Path $dir $part.ToLowerInvariant() }
    return $dir
}

function SetRegValues([string]$Key, [hashtable]$Values) {
    $dir = RegKeyDir $Key
    New-Item -ItemType Directory -Force -Path $dir | Out-Null
    $file = Join-Path $dir 'values.json'
    $all = [ordered]@{}
    if (Test-Path -LiteralPath $file) { (ReadJson $file).PSObject.Properties | ForEach-Object { $all[$_.Name] = $_.Value } }
    foreach ($k in $Values.Keys) { $all[$k] = $Values[$k] }
    WriteJson $file $all
}

function PrinterKey([string]$Name) { "SYSTEM\CurrentControlSet\Control\Print\Printers\$Name" }

function PrinterDir([string]$Name) { Join-Path (HostDir 'printers') $Name }

# A port's file: its name escaped, as local port names are paths.
function PortFile([string]$Name) { Join-Path (HostDir 'ports') ([Uri]::EscapeDataString($Name) + '.json') }

# The items whose Name matches one of the patterns; a plain name that matches none is an error.
function SelectByName($Items, [string[]]$Name, [string]$Missing) {
    $found = @($Items | Where-Object { $p = $_; @($Name | Where-Object { $p.Name -like $_ }).Count -gt 0 })
    foreach ($n in $Name) {
        if (-not [Management.Automation.WildcardPattern]::ContainsWildcardCharacters($n) -and -not ($found | Where-Object Name -eq $n)) {
            Write-Error ($Missing -f $n)
        }
    }
    $found
}

function Get-Printer {
    param([Parameter(Position = 0)][string[]]$Name = '*')
    $all = @(Get-ChildItem -LiteralPath (HostDir 'printers') -Directory | ForEach-Object {
            $file = Join-Path $_.FullName 'printer.json'
            if (Test-Path -LiteralPath $file) { ReadJson $file }
        })
    SelectByName $all $Name "No printer with name '{0}' was found."
}

function Add-Printer {
    param([Parameter(Mandatory)][string]$Name, [Parameter(Mandatory)][string]$DriverName, [Parameter(Mandatory)][string]$PortName,
        [switch]$Shared, [string]$ShareName, [string]$Comment, [string]$Location, [string]$PrintProcessor = 'winprint')
    $dir = PrinterDir $Name
    if (Test-Path -LiteralPath $dir) { Write-Error "The printer '$Name' already exists."; return }
    $driverFile = Join-Path (HostDir 'drivers') "$DriverName.json"
    if (-not (Test-Path -LiteralPath $driverFile)) { Write-Error "The specified driver '$DriverName' does not exist."; return }
    if (-not (Test-Path -LiteralPath (PortFile $PortName))) { Write-Error "The specified port '$PortName' does not exist."; return }
    New-Item -ItemType Directory -Path $dir | Out-Null
    WriteJson (Join-Path $dir 'printer.json') ([ordered]@{ Name = $Name; DriverName = $DriverName; PortName = $PortName; Shared = [bool]$Shared
            ShareName = $(if ($Shared) { if ($ShareName) { $ShareName } else { $Name } } else { '' }); Comment = $Comment; Location = $Location; PrintProcessor = $PrintProcessor })
    $templates = Join-Path $PSScriptRoot 'templates'
    foreach ($f in 'default.xml', 'user.xml', 'capabilities.xml', 'properties.json') { Copy-Item -LiteralPath (Join-Path $templates $f) -Destination $dir }
    SetRegValues (PrinterKey $Name) @{ Name = $Name; 'Printer Driver' = $DriverName; Port = $PortName }
    SetRegValues ((PrinterKey $Name) + '\PrinterDriverData') @{ StaticMode = 1 }
}

function Set-Printer {
    param([Parameter(Mandatory)][string]$Name, [string]$DriverName, [string]$PortName, [Nullable[bool]]$Shared, [string]$ShareName,
        [string]$Comment, [string]$Location, [string]$PrintProcessor)
    $file = Join-Path (PrinterDir $Name) 'printer.json'
    if (-not (Test-Path -LiteralPath $file)) { Write-Error "No printer with name '$Name' was found."; return }
    $printer = ReadJson $file
    foreach ($p in 'DriverName', 'PortName', 'Shared', 'ShareName', 'Comment', 'Location', 'PrintProcessor') {
        if ($PSBoundParameters.ContainsKey($p)) { $printer.$p = $PSBoundParameters[$p] }
    }
    WriteJson $file $printer
}

function Remove-Printer {
    param([Parameter(Mandatory)][string]$Name)
    $dir = PrinterDir $Name
    if (-not (Test-Path -LiteralPath (Join-Path $dir 'printer.json'))) { Write-Error "No printer with name '$Name' was found."; return }
    Remove-Item -LiteralPath $dir -Recurse -Force
    $key = RegKeyDir (PrinterKey $Name)
    if (Test-Path -LiteralPath $key) { Remove-Item -LiteralPath $key -Recurse -Force }
}

function Rename-Printer {
    param([Parameter(Mandatory)][string]$Name, [Parameter(Mandatory)][string]$NewName)
    $dir = PrinterDir $Name
    if (-not (Test-Path -LiteralPath (Join-Path $dir 'printer.json'))) { Write-Error "No printer with name '$Name' was found."; return }
    if (Test-Path -LiteralPath (PrinterDir $NewName)) { Write-Error "The printer '$NewName' already exists."; return }
    Move-Item -LiteralPath $dir -Destination (PrinterDir $NewName)
    $file = Join-Path (PrinterDir $NewName) 'printer.json'
    $printer = ReadJson $file
    $printer.Name = $NewName
    WriteJson $file $printer
    $key = RegKeyDir (PrinterKey $Name)
    if (Test-Path -LiteralPath $key) {
        $newKey = RegKeyDir (PrinterKey $NewName)
        New-Item -ItemType Directory -Force -Path (Split-Path $newKey) | Out-Null
        Move-Item -LiteralPath $key -Destination $newKey
        SetRegValues (PrinterKey $NewName) @{ Name = $NewName }
    }
}

function Get-PrinterPort {
    param([Parameter(Position = 0)][string[]]$Name = '*')
    SelectByName @(Get-ChildItem -LiteralPath (HostDir 'ports') -Filter '*.json' | ForEach-Object { ReadJson $_.FullName }) $Name "The specified port '{0}' was not found."
}

function Add-PrinterPort {
    param([Parameter(Mandatory, Position = 0)][string]$Name, [string]$PrinterHostAddress, [int]$PortNumber = 9100,
        [int]$SNMP = 0, [string]$SNMPCommunity, [string]$DeviceURL)
    $file = PortFile $Name
    if (Test-Path -LiteralPath $file) { Write-Error "The specified port '$Name' already exists."; return }
    $description = if ($PrinterHostAddress) { 'Standard TCP/IP Port' } elseif ($DeviceURL) { 'WSD Port' } else { 'Local Port' }
    WriteJson $file ([ordered]@{ Name = $Name; Description = $description; PrinterHostAddress = $PrinterHostAddress; PortNumber = $PortNumber
            SNMPEnabled = ($SNMP -gt 0); SNMPCommunity = $SNMPCommunity; DeviceURL = $DeviceURL })
    if ($PrinterHostAddress) {
        SetRegValues "SYSTEM\ControlSet001\Control\Print\Monitors\Standard TCP/IP Port\Ports\$Name" @{ HostName = $PrinterHostAddress; PortNumber = $PortNumber }
    }
}

# The INF staged last in the driver store that names this driver, or $null.
function FindStagedInf([string]$DriverName) {
    Get-ChildItem -LiteralPath (HostDir 'driverstore') -Filter 'oem*.inf' -File | Sort-Object LastWriteTimeUtc -Descending |
        Where-Object { (Get-Content -LiteralPath $_.FullName -Raw).Contains('"' + $DriverName + '"') } | Select-Object -First 1
}

function Get-PrinterDriver {
    param([Parameter(Position = 0)][string]$Name = '*')
    $found = @(Get-ChildItem -LiteralPath (HostDir 'drivers') -Filter '*.json' | ForEach-Object { ReadJson $_.FullName } | Where-Object Name -like $Name)
    if (-not $found -and -not [Management.Automation.WildcardPattern]::ContainsWildcardCharacters($Name)) { Write-Error "The specified driver '$Name' does not exist." }
    $found
}

function Add-PrinterDriver {
    param([Parameter(Mandatory, Position = 0)][string]$Name)
    $inf = FindStagedInf $Name
    if (-not $inf) { Write-Error "The specified driver '$Name' does not exist in the driver store."; return }
    $version = (Select-String -LiteralPath $inf.FullName -Pattern '^\s*DriverVer\s*=\s*(.*)$' | Select-Object -First 1).Matches.Groups[1].Value
    WriteJson (Join-Path (HostDir 'drivers') "$Name.json") ([ordered]@{ Name = $Name; InfPath = $inf.FullName; DriverVersion = "$version".Trim() })
}

function Remove-PrinterDriver {
    param([Parameter(Mandatory, Position = 0)][string]$Name, [switch]$RemoveFromDriverStore)
    $file = Join-Path (HostDir 'drivers') "$Name.json"
    if (-not (Test-Path -LiteralPath $file)) { Write-Error "The specified driver '$Name' does not exist."; return }
    if (Get-Printer | Where-Object DriverName -eq $Name) { Write-Error "The printer driver '$Name' is in use by a printer."; return }
    $driver = ReadJson $file
    Remove-Item -LiteralPath $file
    if ($RemoveFromDriverStore -and (Test-Path -LiteralPath $driver.InfPath)) {
        Remove-Item -LiteralPath $driver.InfPath
        $folder = [IO.Path]::ChangeExtension($driver.InfPath, $null).TrimEnd('.')
        if (Test-Path -LiteralPath $folder) { Remove-Item -LiteralPath $folder -Recurse -Force }
    }
}

function Get-PrinterProperty {
    param([Parameter(Mandatory, Position = 0)][string]$PrinterName, [string[]]$PropertyName = '*')
    $file = Join-Path (PrinterDir $PrinterName) 'properties.json'
    if (-not (Test-Path -LiteralPath $file)) { Write-Error "No printer with name '$PrinterName' was found."; return }
    $props = ReadJson $file
    foreach ($n in $PropertyName) {
        $match = @($props.PSObject.Properties | Where-Object Name -like $n)
        if (-not $match) { Write-Error "The property '$n' was not found for printer '$PrinterName'." }
        $match | ForEach-Object { [pscustomobject]@{ PrinterName = $PrinterName; PropertyName = $_.Name; Type = 'String'; Value = "$($_.Value)" } }
    }
}

function Set-PrinterProperty {
    param([Parameter(Mandatory, Position = 0)][string]$PrinterName, [Parameter(Mandatory)][string]$PropertyName, [Parameter(Mandatory)][AllowEmptyString()][string]$Value)
    $file = Join-Path (PrinterDir $PrinterName) 'properties.json'
    if (-not (Test-Path -LiteralPath $file)) { Write-Error "No printer with name '$PrinterName' was found."; return }
    $props = ReadJson $file
    if (-not $props.PSObject.Properties[$PropertyName]) { Write-Error "The property '$PropertyName' was not found for printer '$PrinterName'."; return }
    $props.$PropertyName = $Value
    WriteJson $file $props
}

function Restart-Service {
    param([Parameter(Mandatory, Position = 0)][string[]]$Name, [switch]$Force)
    foreach ($n in $Name) { if ($n -ne 'Spooler') { Write-Error "Cannot find any service with service name '$n'." } }
}

function Import-Certificate {
    param([Parameter(Mandatory)][string]$FilePath, [Parameter(Mandatory)][string]$CertStoreLocation)
    if (-not (Test-Path -LiteralPath $FilePath)) { Write-Error "The system cannot find the file '$FilePath'."; return }
    $store = HostDir ('certificates/' + ($CertStoreLocation -replace '^Cert:\\', '' -replace '\\', '/'))
    Copy-Item -LiteralPath $FilePath -Destination $store
    Get-Item -LiteralPath (Join-Path $store (Split-Path $FilePath -Leaf))
}
