<?xml version="1.0" encoding="UTF-8"?>
<!-- Docelowe przekształcenie deklaracji: wynik wstępnego przekształcenia jako dokument Deklaracja
     w domyślnej przestrzeni nazw (bez prefiksu). Wspólne dla wszystkich typów i wersji. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="UTF-8" indent="yes"/>

  <xsl:template match="*">
    <xsl:element name="{local-name()}" namespace="urn:eDeklaracjeKlasyka:deklaracja">
      <xsl:apply-templates/>
    </xsl:element>
  </xsl:template>
</xsl:stylesheet>
